/*
 * Drives the bad beat jackpot option of a poker table group. It listens on the messenger for game
 * and wallet changes and keeps two enable flags with their captions. From these it enables or
 * disables the option and builds the disabled tooltip. When a game change allows BBJ, it asks
 * JackpotService for that game's active bad beat jackpots and fills the nested single-selection
 * view model with them. It then reselects the id stored by SetJackpotId if that id is in the new
 * list. The game type and wallet id go to the selection view model, so a jackpot created from the
 * picker is tied to the current table.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.BBJ
{
    internal class BadBeatJackpotAdditionalViewModel : BasePokerTableGroupOptionViewModel
    {
        private readonly JackpotService jackpotService;
        private readonly GameService gameService;

        private BLBaseGUID jackpotId;
        private bool isEnabledByGameType;
        private string gameTypeCaption;
        private bool isEnabledByWalletAttribute;
        private string pocketWalletCaption;

        public BadBeatJackpotAdditionalViewModel(IMessenger messenger,
            TableGroupFeatureManagerService featureManagerService,
            JackpotService jackpotService,
            GameService gameService,
            BadBeatJackpotService badBeatJackpotService) :
            base(messenger, PokerTableGroupOptionType.BBJ)
        {
            this.jackpotService = jackpotService;
            this.gameService = gameService;
            // Both flags start true so the option is not held disabled before the first game or
            // wallet message arrives; UpdateOptionEnabled ANDs them with IsEditable.
            isEnabledByGameType = true;
            isEnabledByWalletAttribute = true;


            // The whole option is hidden when the feature manager reports the BBJ feature off.
            OptionVisible = featureManagerService.BadBeatJackpotFeatureEnabled;

            BadBeatJackpotSingleSelectionViewModel = new BadBeatJackpotSingleSelectionViewModel(badBeatJackpotService);

            // From here on, each GameChangedMessage or WalletChangedMessage sent on this messenger
            // runs the matching handler on this instance.
            messenger.Register<GameChangedMessage>(this, OnGameChanged);
            messenger.Register<WalletChangedMessage>(this, OnWalletChanged);
        }

        private const string TOOLTIP_MESSAGE =
            "Bad beat jackpot (BBJ) is an additional prize paid for player who got \"bad beat\" (lose hand with very good combination)\n"
            + "BBJ prize is formed from special \"jackpot fee\" paid by players from every pot played on BBJ tables";

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_POKER_TABLE_BBJ;

        public BadBeatJackpotSingleSelectionViewModel BadBeatJackpotSingleSelectionViewModel { get; }

        /// <summary>
        /// Only stores the id; it takes effect when a later jackpot list loads and contains it, so
        /// it must be set before the game change that triggers loading.
        /// </summary>
        public void SetJackpotId(BLBaseGUID jackpotId)
        {
            this.jackpotId = jackpotId;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            // Broadcasts the ticked state so other view models registered for
            // BadBeatJackpotOptionCheckedMessage can react.
            messenger.Send(new BadBeatJackpotOptionCheckedMessage(optionChecked));
        }

        /// <summary>
        /// async void because it is a messenger callback; since nothing awaits it, load failures
        /// are caught below and passed to MessageHelper.ProcessError.
        /// </summary>
        private async void OnGameChanged(GameChangedMessage message)
        {
            isEnabledByGameType = message.IsBBJEnabled;
            gameTypeCaption = message.GameTypeCaption;
            BadBeatJackpotSingleSelectionViewModel.SetGameTypeId(message.GameTypeId);

            // Enable state and tooltip are updated before the early return, so a game type without
            // BBJ still disables the option.
            UpdateOptionEnabled();

            // For game types without BBJ no list is loaded, and the previous Items and selection
            // stay as they were.
            if (! isEnabledByGameType)
            {
                return;
            }

            try
            {
                await InitJackpot(message.GameName);
            }
            catch (Exception exception)
            {
                MessageHelper.ProcessError(exception);
            }
        }

        private void OnWalletChanged(WalletChangedMessage message)
        {
            var pocketWallet = message.PocketWallet;
            if (pocketWallet != null)
            {
                // The wallet allows BBJ only if its type's attribute is one of
                // WalletAttributes.General.
                var walletType = gameService.GetWalletTypeFunc(pocketWallet.Wallet);
                isEnabledByWalletAttribute = WalletAttributes.General.Contains(walletType.WalletAttribute);
                pocketWalletCaption = pocketWallet.Caption;
                BadBeatJackpotSingleSelectionViewModel.SetWalletId(pocketWallet.Wallet);
            }
            else
            {
                // With no pocket wallet the option is disabled, and the picker's wallet id is
                // cleared, so a jackpot created now is passed a null wallet.
                isEnabledByWalletAttribute = false;
                pocketWalletCaption = null;

                BadBeatJackpotSingleSelectionViewModel.SetWalletId(null);
            }

            UpdateOptionEnabled();
        }

        private void UpdateOptionEnabled()
        {
            // Example: the game allows BBJ and the wallet is General, but another option is
            // checked, so IsEditable is false and the option is disabled.
            var optionEnabled = isEnabledByGameType && isEnabledByWalletAttribute && IsEditable;
            EnableOption(optionEnabled);
            
            UpdateTooltip();
        }

        private void UpdateTooltip()
        {
            // The game type reason takes precedence: when both flags are false, the tooltip names
            // only the game type caption.
            if (! isEnabledByGameType)
            {
                DisabledOptionTooltip = TOOLTIP_MESSAGE + "\n" + $"Not available for {gameTypeCaption}";
                return;
            }
            if (! isEnabledByWalletAttribute)
            {
                DisabledOptionTooltip = TOOLTIP_MESSAGE + "\n" + $"Not available for {pocketWalletCaption}";
            }
        }
        

        private async Task InitJackpot(string gameName)
        {
            var jackpotNames = await jackpotService.LoadJackpot(gameName);

            OnJackpotsLoaded(jackpotNames);
        }

        private void OnJackpotsLoaded(DictionaryServiceResult<BLEntityItem> eventArgs)
        {
            // A result that did not load leaves the current list and selection untouched.
            if (! eventArgs.IsLoaded)
            {
                return;
            }

            // Each loaded entity becomes a Guid/Name item, and the list is replaced as a whole
            // rather than merged.
            BadBeatJackpotSingleSelectionViewModel.Items = new ObservableCollection<GuidItemViewModel>(eventArgs.Objects.Select(badBeatJackpot => new GuidItemViewModel(badBeatJackpot.Guid, badBeatJackpot.Name)));

            // The stored id is selected only if it is present in the new list, so an id missing
            // from the loaded jackpots never becomes the selected key.
            if (jackpotId is not null && BadBeatJackpotSingleSelectionViewModel.Items.Any(item => item.Key.Equals(jackpotId)))
            {
                BadBeatJackpotSingleSelectionViewModel.SelectedKey = jackpotId;
            }
        }

        public override bool Validate()
        {
            // An unticked option is always valid; only a ticked one runs the base validation.
            if (! OptionChecked)
            {
                return true;
            }

            return base.Validate();
        }
    }
}
