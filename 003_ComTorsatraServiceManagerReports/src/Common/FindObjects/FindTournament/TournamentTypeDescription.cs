/*
 * Maps a TourneyTypes value to the short label placed before a found tournament's name, using one
 * switch with no state.
 */
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.FindTournament
{
    /// <summary>
    /// How a found tournament's kind is shown before its name.
    /// </summary>
    internal static class TournamentTypeDescription
    {
        public static string Convert(TourneyTypes tourneyType)
        {
            switch (tourneyType)
            {
                case TourneyTypes.SitAndGo:
                    return "Sit'n'Go";
                case TourneyTypes.Live:
                    return "Live";
                case TourneyTypes.Windfall:
                    return "Windfall";
                // Every other TourneyTypes value, including any not listed here, gets the generic
                // "Tournament".
                default:
                    return "Tournament";
            }
        }
    }
}
