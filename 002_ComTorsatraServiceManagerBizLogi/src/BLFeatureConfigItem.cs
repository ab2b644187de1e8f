using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// A licensed feature of a server as the login reports it: its name and the sites (faces) it is
    /// licensed for; null Faces means every site.
    /// </summary>
    public class BLFeatureConfigItem
    {
        public BLFeatureConfigItem(string name, string[] faces)
        {
            Name = name;
            Faces = faces;
        }

        protected BLFeatureConfigItem(TFeatureConfigItem feature, IServer server)
            : this(feature.name, feature.faces)
        {
        }

        public string Name { get; }

        public string[] Faces { get; }
    }
}
