namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize
{
    /// <summary>
    /// The kinds of cash drop V2 prize, each flat or differing by table stakes.
    /// </summary>
    internal enum CashDropPrizeType
    {
        Bonuses,

        BonusesDifferByStakes,

        Jackpot,

        JackpotDifferByStakes,

        PrizePool,

        PrizePoolDifferByStakes
    }
}
