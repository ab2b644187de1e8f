using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common
{
    /// <summary>
    /// A poker tournament setting of a satellite series, as the series reads it from the server;
    /// boost poker tournaments are marked among the series' settings.
    /// </summary>
    internal class BLPokerTournamentSettings : BLTournamentSetting
    {
        public BLPokerTournamentSettings(TTournamentSetting transport, IServer server)
            : base(transport, server)
        {
        }

        public bool BoostPoker { get; set; }
    }
}
