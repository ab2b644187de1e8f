namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions
{
    /// <summary>
    /// The kinds of mission a mission-based contest may hold; the server knows each by an id of
    /// BLMissionTypes.
    /// </summary>
    internal enum MissionType
    {
        EarnCompPoints,
        PlayHands,
        PlayTournaments,
        KickPlayers,
        GetSpecificCombination,
        ExchangeCompPoints,
        GenerateRake,
        EnterLobby,
        AccumulateWinningsInCasinoGames,
        GetSpecificPrizeInSlotGames,
        GetWinningStreakInCasinoGames,
        PlaceBetsInCasinoGames,
        PlayRoundsInCasinoGames,
        EarnCpLevel,
        BluffAtCashTables,
        GoAllInAtCashTables,
        WinHandsAgainstCombination
    }
}
