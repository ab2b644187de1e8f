using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The parameters of a poker high-hand bonus contest on the wire.
    /// </summary>
    [Serializable]
    public class THhbParameters : TBaseTransportObject
    {
        public TGuid gameType;

        public TGuid minCombination;

        public bool minThreeActivePlayers;

        public TDecimal minRake;

        public bool combinationMustIncludeBothPocketCards;

        public bool winWithoutShowdown;
    }

    /// <summary>
    /// One poker game type's high-hand options: the combinations it offers as minimum.
    /// </summary>
    [Serializable]
    public class THhbGameTypeConfig : TBaseTransportObject
    {
        public TGuid gameType;

        public TCombination[] minCombinations;

        public bool showBothPocketCardsFlag;
    }
}
