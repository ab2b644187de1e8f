/*
 * Wraps four server calls for remote (aggregator) games and external games, each awaited through
 * SimplifiedServiceCall against the server held by BaseRepository. The getters return
 * CallResult.Empty when the call did not load. Otherwise they map the one returned transport into
 * a settings object. The setters build a transport from the settings and report only whether the
 * call loaded. Reading a remote game also resolves its currency from its wallet through the
 * session data cache and reduces its type to Casino or Other.
 */
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// Loads and saves the settings of remote (aggregator) games and external games.
    /// </summary>
    public class RemoteGamesRepository : BaseRepository
    {
        public RemoteGamesRepository(IServer server)
            : base(server)
        {
        }

        public async Task<CallResult<RemoteGameSettings>> GetRemoteGameSettings(BLBaseGUID id)
        {
            // The id goes to the server through PrepareGuid, in the same form the setters use for
            // ids.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_REMOTE_GAME_SETTINGS, server, new object[] { id.PrepareGuid() });
            if (!result.IsLoaded)
            {
                return CallResult<RemoteGameSettings>.Empty;
            }

            // Exactly one settings object is expected, and Single throws if the loaded result
            // holds none or several.
            var transport = result.Objects.Cast<TRemoteGameSettings>().Single();
            // The wallet id serves twice: it finds the currency, and it goes with that currency
            // into the casino parameters.
            var walletId = transport.wallet.GetBaseGUID();
            var currencyCode = SessionDataCache.Instance[server].GetWalletCurrencyCode(walletId);
            // Only the server's casino type constant maps to Casino, and every other remote game
            // type becomes Other.
            var gameType = Equals(transport.remoteGameType.GetBaseGUID(), Constants.RemoteGameTypes.Casino)
                ? RemoteGameType.Casino
                : RemoteGameType.Other;
            return new CallResult<RemoteGameSettings>(new RemoteGameSettings(transport.guid.GetBaseGUID(), transport.gameName, gameType,
                transport.remoteSystem.GetBaseGUID(), currencyCode, transport.image, transport.enable,
                TLConverter.GetCasinoGameParameters(transport.casinoParameters, walletId, currencyCode)));
        }

        /// <summary>
        /// True when the server took the settings.
        /// </summary>
        public async Task<bool> SetRemoteGameSettings(RemoteGameSettings settings)
        {
            // Only the id, image, enabled flag and casino parameters are sent. The name, remote
            // system and wallet are left unset in this transport.
            var transport = new TRemoteGameSettings
            {
                guid = settings.Id.PrepareGuid(),
                image = settings.Image,
                enable = settings.Enable,
                casinoParameters = TLConverter.PrepareCasinoGameParameters(settings.CasinoParameters)
            };
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_REMOTE_GAME_SETTINGS, server, new object[] { transport });
            return result.IsLoaded;
        }

        public async Task<CallResult<ExternalRemoteGameSettings>> GetExternalRemoteGameSettings(BLBaseGUID id)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_EXTERNAL_REMOTE_GAME_SETTINGS, server, new object[] { id.PrepareGuid() });
            if (!result.IsLoaded)
            {
                return CallResult<ExternalRemoteGameSettings>.Empty;
            }

            // External games come back in the same TRemoteGameSettings transport, but here the
            // external id is read and the wallet and casino parameters are not.
            var transport = result.Objects.Cast<TRemoteGameSettings>().Single();
            return new CallResult<ExternalRemoteGameSettings>(new ExternalRemoteGameSettings(transport.guid.GetBaseGUID(), transport.gameName,
                transport.remoteSystem.GetBaseGUID(), transport.externalGameId, transport.image, transport.enable));
        }

        /// <summary>
        /// Creates the external game when it has no id yet, else changes it; true when the server
        /// took it.
        /// </summary>
        public async Task<bool> SetExternalRemoteGameSettings(ExternalRemoteGameSettings settings)
        {
            // Unlike the remote game setter, this one also sends the name, remote system and
            // external id, since those are set by hand for an external game.
            var transport = new TRemoteGameSettings
            {
                guid = settings.Id.PrepareGuid(),
                gameName = settings.GameName,
                remoteSystem = settings.RemoteSystemId.PrepareGuid(),
                externalGameId = settings.ExternalGameId,
                image = settings.Image,
                enable = settings.Enable
            };
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_EXTERNAL_REMOTE_GAME_SETTINGS, server, new object[] { transport });
            return result.IsLoaded;
        }
    }
}
