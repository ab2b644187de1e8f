/*
 * Serves the clan table settings window for one server. The constructor takes that server's
 * session data from the cache and builds the rake structure and access rule navigation services,
 * which the window reads as properties. `GetWalletCurrencyCode` answers from the session data.
 * `GetSettings` asks the server for one table's settings without blocking and unwraps the answer.
 */
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History
{
    /// <summary>
    /// What the clan table settings window asks of the server: the table's settings, the session's
    /// wallets, and the navigation of its rake structure and access rule selectors.
    /// </summary>
    internal class ClanTableSettingsService
    {
        private readonly IServer server;

        public ClanTableSettingsService(IServer server)
        {
            this.server = server;
            // The session data is read from the cache once, here, and every later wallet lookup
            // goes through this instance.
            this.SessionData = SessionDataCache.Instance[server];
            // The rake structure navigation is given three action captions.
            this.RakeStructureNavigationService = new RakeStructureNavigationService(server,
                "Create poker rake structure", "Edit poker rake structure", "View poker rake structure");
            // The access rule navigation is given an empty id list and null.
            this.AccessRuleNavigationService = new PlayerAccessRuleNavigationService(server, new BLBaseGUID[0], null);
        }

        public BLSessionData SessionData { get; }

        public RakeStructureNavigationService RakeStructureNavigationService { get; }

        public AccessRuleNavigationService AccessRuleNavigationService { get; }

        /// <summary>
        /// Delegates to the session data taken in the constructor.
        /// </summary>
        public string GetWalletCurrencyCode(BLBaseGUID walletId)
        {
            return this.SessionData.GetWalletCurrencyCode(walletId);
        }

        /// <summary>
        /// The table's settings; Empty when the call did not load.
        /// </summary>
        public async Task<CallResult<ClanTableSettings>> GetSettings(BLBaseGUID tableId)
        {
            // The table id goes through `PrepareGuid`. The answer is expected as objects of type
            // `ClanTableSettingsTransportConverter`.
            var args = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_CLAN_TABLE_SETTINGS, this.server,
                TLConverter.PrepareGuid(tableId), typeof(ClanTableSettingsTransportConverter));
            // When the call loaded, the first returned object supplies the settings, and an empty
            // object list makes `First` throw. When the call did not load, callers get `Empty`,
            // not null.
            return args.IsLoaded
                ? new CallResult<ClanTableSettings>(args.Objects.Cast<ClanTableSettingsTransportConverter>().First().Settings)
                : CallResult<ClanTableSettings>.Empty;
        }
    }
}
