/*
 * Names the kinds of jackpot. The values are implicit, from BadBeatJackpot = 0 to BountyJackpot =
 * 7, so inserting a member shifts every later value.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    /// <summary>
    /// The kinds of jackpot.
    /// </summary>
    public enum JackpotType
    {
        BadBeatJackpot,

        CasinoJackpot,

        ContestJackpot,

        ContestJackpotV2,

        GoldJackpot,

        TournamentJackpot,

        WindfallJackpot,

        BountyJackpot
    }
}
