namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Common
{
    /// <summary>
    /// The limits of bomb pots: the ante in big blinds, and the hands between two bomb pots.
    /// </summary>
    internal class BombPotSettings
    {
        public BombPotSettings(int maxAnte, int minAnte, int maxPeriod, int minHands)
        {
            MaxAnte = maxAnte;
            MinAnte = minAnte;
            MaxPeriod = maxPeriod;
            MinHands = minHands;
        }

        public int MaxAnte { get; }

        public int MinAnte { get; }

        public int MaxPeriod { get; }

        public int MinHands { get; }
    }
}
