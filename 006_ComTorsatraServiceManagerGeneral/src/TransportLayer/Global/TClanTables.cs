using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The settings of one clan table, as the clan table settings window shows them.
    /// Timeouts and time banks are in milliseconds.
    /// </summary>
    [Serializable]
    public class TClanTableSettings : TBaseTransportObject
    {
        public TGuid accessRuleId;

        public string accessRuleName;

        public long actionTimeout;

        public long additionalTimeBank;

        public TMoney ante;

        public TGuid blindPosition;

        public TGuid chatAccessibility;

        public string clanName;

        public DateTime? creationDate;

        public TInitiator creator;

        public bool disconnectionProtection;

        public DateTime? expirationDate;

        public string gameName;

        public TMoney highStake;

        public long initialTimeBank;

        public TMoney lowStake;

        public int maxBuyIn;

        public int minBuyIn;

        public string name;

        public bool opened;

        public string password;

        public TGuid rakeStructureId;

        public string rakeStructureName;

        public int seats;
    }
}
