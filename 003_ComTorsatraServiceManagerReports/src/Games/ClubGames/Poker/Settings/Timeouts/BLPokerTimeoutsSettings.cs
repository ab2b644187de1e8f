using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    /// <summary>
    /// The result type of saving the common game config (SET_COMMON_GAME_CONFIG), built from the
    /// config the server sends back, if any; the caller reads only whether the save succeeded.
    /// </summary>
    internal class BLPokerTimeoutsSettings
    {
        protected BLPokerTimeoutsSettings(TCommonGameConfig transport, IServer server)
        {
        }
    }
}
