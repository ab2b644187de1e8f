using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The server's ids of the contest schedule period types.
    /// </summary>
    [Serializable]
    public class TLeaderboardSchedulePeriodIds : TBaseTransportObject
    {
        public TGuid onlyOnce;

        public TGuid hourly;

        public TGuid daily;

        public TGuid weekly;

        public TGuid monthly;

        public TGuid yearly;
    }
}
