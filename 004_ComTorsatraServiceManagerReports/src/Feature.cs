using System;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// A licensed feature something depends on, by its key. With Visibility false it stands for the
    /// absence of the feature.
    /// </summary>
    public class Feature
    {
        public Feature(Enum featureKey, bool visibility = true)
        {
            FeatureKey = featureKey;
            Visibility = visibility;
        }

        public Enum FeatureKey { get; }

        /// <summary>
        /// True: the feature must be there; false: it must not.
        /// </summary>
        public bool Visibility { get; }
    }
}
