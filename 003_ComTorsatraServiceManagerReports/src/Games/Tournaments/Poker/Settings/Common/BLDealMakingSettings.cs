namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common
{
    /// <summary>
    /// Deal-making settings of a poker tournament or windfall setting: whether deals are allowed,
    /// which deal types, the two timeouts and the minimum prize pool to buy-in ratio (0 = no limit).
    /// </summary>
    public class BLDealMakingSettings
    {
        public bool Enabled { get; set; }

        public bool Icm { get; set; }

        public bool Equal { get; set; }

        public bool ByPlaces { get; set; }

        public int MakeDealTimeoutMinutes { get; set; }

        public int ProposedDealTimeoutSeconds { get; set; }

        public decimal MinPrizePoolBuyInRatio { get; set; }
    }
}
