using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The parameters of a tournaments leaderboard table (TLT) contest on the wire.
    /// </summary>
    [Serializable]
    public class TTltParameters : TBaseTransportObject
    {
        public TTltPointsTable[] tables;

        public TPointsMultipliers[] pointsMultipliers;
    }

    /// <summary>
    /// A TLT points table with the condition it applies under.
    /// </summary>
    [Serializable]
    public class TTltPointsTable : TBaseTransportObject
    {
        public TTltPointsTableRow[] rows;

        public TDecimal losersPoints;

        public string condition;
    }

    /// <summary>
    /// The points of a number of places or of a percentage of the field.
    /// </summary>
    [Serializable]
    public class TTltPointsTableRow : TBaseTransportObject
    {
        public int? places;

        public TDecimal percents;

        public TDecimal points;
    }

    /// <summary>
    /// The parameters of a high combination leaderboard (HCL) contest on the wire.
    /// </summary>
    [Serializable]
    public class THclParameters : TBaseTransportObject
    {
        public TGuid gameType;

        public TCombinationsAndRewardsTableRow[] combinationsAndRewards;

        public bool minThreeActivePlayers;

        public TDecimal minRake;

        public bool combinationMustIncludeBothPocketCards;

        public bool playerMustWentToShowdown;

        public TPointsMultipliers[] tablesStakeMultipliers;
    }

    /// <summary>
    /// The points of a combination for a won, lost or folded hand.
    /// </summary>
    [Serializable]
    public class TCombinationsAndRewardsTableRow : TBaseTransportObject
    {
        public TGuid combination;

        public int? pointsForWin;

        public int? pointsForLoss;

        public int? pointsForFold;
    }
}
