/*
 * Loads the active bad beat jackpots that fit one poker game. It finds the game by name in the
 * games config and reads the game's wallet type to decide whether the wallet is a cash wallet. It
 * then asks JackpotRepository for jackpot names, filtered by the BBJ jackpot type id, the game's
 * game type, that cash flag and the active status. The server's session data from SessionDataCache
 * supplies the wallet types and the jackpot type ids the converter uses.
 */
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.BBJ
{
    internal class JackpotService
    {
        private readonly JackpotTypeEnumConverter converter;
        private readonly JackpotRepository jackpotRepository;
        private readonly BLGamesConfig gamesConfig;
        private readonly BLJackpotStatus jackpotStatus;
        private readonly BLSessionData sessionData;

        public JackpotService(IServer server, BLGamesConfig gamesConfig, BLJackpotStatus jackpotStatus)
        {
            sessionData = SessionDataCache.Instance[server];
            // The converter is built from this server's jackpot type ids, so CreateId yields the
            // id this server uses for a JackpotType.
            converter = new JackpotTypeEnumConverter(sessionData.Constants.JackpotTypeIds);
            jackpotRepository = new JackpotRepository(server);
            this.gamesConfig = gamesConfig;
            this.jackpotStatus = jackpotStatus;
        }

        private bool IsCashWallet(BLBaseGUID walletId)
        {
            var walletType = sessionData.GetWalletType(walletId);
            // A wallet counts as cash when its attribute has the CurrencyCode flag set.
            return walletType.WalletAttribute.HasFlag(WalletAttribute.CurrencyCode);
        }

        public async Task<DictionaryServiceResult<BLEntityItem>> LoadJackpot(string gameName)
        {
            // The cast throws InvalidCastException if the entry for this name is not a
            // BLPokerGame.
            var pokerGame = (BLPokerGame)gamesConfig.PokerGamesDictionary[gameName];
            var wallet = sessionData.GetWalletType(pokerGame.Wallet);
            // The wallet type is looked up here, and its Guid is handed to IsCashWallet, which
            // looks up the same type again to test its flag.
            var isCashWallet = IsCashWallet(wallet.Guid);
            
            // Every filter is a single-element array: one jackpot type, one game type and one
            // status.
            return await jackpotRepository.GetJackpotNames(new[]{converter.CreateId(JackpotType.BadBeatJackpot)},
                                                           new[]
                                                           {
                                                               pokerGame.GameType
                                                           }, 
                                                           isCashWallet,
                                                           new[]{jackpotStatus.Active});
        }
    }
}
