using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The ids of the poker betting structures.
    /// </summary>
    [Serializable]
    public class TPokerGameTypes : TBaseTransportObject
    {
        public TGuid noLimit;

        public TGuid limit;
    }

    /// <summary>
    /// The ids of the blind positions of a poker table.
    /// </summary>
    [Serializable]
    public class TBlindPositionTypes : TBaseTransportObject
    {
        public TGuid smallBig;

        public TGuid button;
    }

    /// <summary>
    /// The ids of the Open Face Chinese poker scorings.
    /// </summary>
    [Serializable]
    public class TOfcScoringTypes : TBaseTransportObject
    {
        public TGuid scoring16;

        public TGuid scoring24;
    }

    /// <summary>
    /// The ids of the Open Face Chinese poker fantasy kinds.
    /// </summary>
    [Serializable]
    public class TOfcFantasyTypes : TBaseTransportObject
    {
        public TGuid none;
    }

    /// <summary>
    /// The ids of the Open Face Chinese poker royalty tables.
    /// </summary>
    [Serializable]
    public class TOfcRoyaltyTypes : TBaseTransportObject
    {
        public TGuid russian;

        public TGuid american;
    }
}
