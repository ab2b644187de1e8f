using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The parameters of a lottery contest on the wire.
    /// </summary>
    [Serializable]
    public class TLotteryParameters : TBaseTransportObject
    {
        public bool minThreeActivePlayers;

        public TMoney minRake;

        public bool participantsShouldBeTrusted;

        public string ticketNumberPrefix;

        public int dayOfTheWeekToDraw;

        public int minHoleCardsUsed;

        public TLotteryPointsTableRow[] pointsTable;

        public TPointsMultipliers[] pointsMultipliers;
    }

    /// <summary>
    /// A row of the lottery points table: the combination, its points and the index of the next row.
    /// </summary>
    [Serializable]
    public class TLotteryPointsTableRow : TBaseTransportObject
    {
        public TGuid combination;

        public int points;

        public int? nextRow;
    }
}
