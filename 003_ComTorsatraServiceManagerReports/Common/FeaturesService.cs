using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Tells view models which licensed features one server has.
    /// </summary>
    public class FeaturesService
    {
        private readonly IServer server;

        public FeaturesService(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// True when the server has the feature.
        /// </summary>
        public bool HasFeature(FeatureKeys featureKey)
        {
            return FeatureManager.Instance.HasFeature(new Feature(featureKey), server);
        }
    }
}
