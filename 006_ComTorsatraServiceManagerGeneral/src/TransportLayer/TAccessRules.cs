using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// An access rule (a players filter) by its id and name, for the areas it applies to.
    /// </summary>
    [Serializable]
    public class TAccessRuleItem : TIdentifiableTransportObject
    {
        public string name;

        public TGuid userType;

        public TGuid[] accessAreas;
    }
}
