/*
 * Acts as the view-model for the prize section of the Windfall settings editor and fans each
 * lifecycle call out to four owned child view-models and one that must be assigned from outside.
 * The expected order is Init with the settings bean, then either SetDefault for a new setting or
 * SetSettings for an existing one, and finally Save to write every section back into the same
 * setting object. The jackpot amount can also change through the adjust command, which calls the
 * jackpot action logic and takes the amount back through its OnSaved callback. Currency changes
 * arrive through the messenger and only replace the money format.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// Windfall Prize section View-Model.
    /// </summary>
    internal class PrizeViewModel : BaseValidateViewModel
    {
        /// <summary>
        /// Performs the jackpot adjustment and reports the outcome through its OnSaved event, which
        /// this view-model subscribes to when the command runs.
        /// </summary>
        private readonly WindfallJackpotActionLogic windfallJackpotActionLogic;

        /// <summary>
        /// Assigned by Init; EditJackpotEnabled dereferences it, so any binding to that property
        /// before Init would hit a null bean.
        /// </summary>
        private PokerWindfallSettingsBean bean;
        private decimal jackpot;
        private IMoneyFormat moneyFormat;
        /// <summary>
        /// Remembered by SetSettings so the adjust command can pass the setting's
        /// WindfallJackpotId; for a new setting that never went through SetSettings the field is
        /// still null.
        /// </summary>
        private PokerWindfallSetting windfallSetting;
        private OperationType operationType;

        public PrizeViewModel(IMessenger messenger, PokerPayoutTableNavigationService pokerPayoutTableNavigationService,
            TournamentJackpotService tournamentJackpotService, BountyJackpotService bountyJackpotService,
            WindfallJackpotActionLogic windfallJackpotActionLogic)
        {
            this.windfallJackpotActionLogic = windfallJackpotActionLogic;
            // The four owned sections are created here, while DealMakingAdditionalViewModel is
            // not, so it must be assigned before Init, SetDefault, SetSettings or Save, which all
            // call into it.
            JackpotAdditionalViewModel = new JackpotAdditionalViewModel(messenger, tournamentJackpotService);
            BountyJackpotAdditionalViewModel = new BountyJackpotAdditionalViewModel(messenger, bountyJackpotService);
            PayoutTablesViewModel = new PayoutTablesViewModel(messenger, pokerPayoutTableNavigationService);
            RecentWinnersAdditionalViewModel = new RecentWinnersAdditionalViewModel();

            AdjustJackpotCommand = new AsyncCommand(OnClickAdjustJackpot);

            // The messenger keeps this registration for the view-model's lifetime, so every
            // CurrencyChangedMessage it delivers reaches OnCurrencyChanged.
            messenger.Register<CurrencyChangedMessage>(this, OnCurrencyChanged);
        }

        public bool EditJackpotEnabled => bean.EditJackpotEnabled;

        private Task OnClickAdjustJackpot()
        {
            // The handler is attached before Call runs, so a save reported while Call is still
            // running also updates Jackpot.
            windfallJackpotActionLogic.OnSaved += OnAdjustJackpot;
            return windfallJackpotActionLogic.Call(windfallSetting.WindfallJackpotId);
        }

        private void OnAdjustJackpot(bool isLoaded, JackpotName jackpot)
        {
            // A failed load or an empty amount resets the jackpot. For example, isLoaded true with
            // CurrentAmount 1200 gives 1200, while isLoaded false or a null CurrentAmount gives 0.
            Jackpot = isLoaded && jackpot.CurrentAmount.HasValue ? jackpot.CurrentAmount.Value : decimal.Zero;
        }

        public OperationType OperationType
        {
            get => operationType;
            set => SetPropertyValue(ref operationType, value);
        }

        /// <summary>
        /// Windfall jackpot.
        /// </summary>
        public decimal Jackpot
        {
            get => jackpot;
            set => SetPropertyValue(ref jackpot, value);
        }

        /// <summary>
        /// Money format.
        /// </summary>
        public IMoneyFormat MoneyFormat
        {
            get => moneyFormat;
            private set => SetPropertyValue(ref moneyFormat, value);
        }

        public DealMakingAdditionalViewModel DealMakingAdditionalViewModel { get; set; }

        /// <summary>
        /// Jackpot additional options (also jackpot selection is there).
        /// </summary>
        public JackpotAdditionalViewModel JackpotAdditionalViewModel { get; }

        /// <summary>
        /// Bounty Jackpot additional (also its selection is there).
        /// </summary>
        public BountyJackpotAdditionalViewModel BountyJackpotAdditionalViewModel { get; }

        /// <summary>
        /// Payout tables view-models collection.
        /// </summary>
        public PayoutTablesViewModel PayoutTablesViewModel { get; }

        /// <summary>
        /// Recent Winners additional options.
        /// </summary>
        public RecentWinnersAdditionalViewModel RecentWinnersAdditionalViewModel { get; }

        public IAsyncCommand AdjustJackpotCommand { get; }

        /// <summary>
        /// Set default values.
        /// </summary>
        public void SetDefault()
        {
            // A new setting starts with a zero jackpot, the first Windfall payout table, and the
            // default values of the recent winners and deal making options.
            Jackpot = decimal.Zero;
            PayoutTablesViewModel.SelectFirstAvailableWindfallPayoutTable();
            RecentWinnersAdditionalViewModel.SetDefault();
            DealMakingAdditionalViewModel.SetDefault();
        }

        /// <summary>
        /// Initialize view-model according to settings..
        /// </summary>
        /// <param name="bean">all create/edit windfall settings</param>
        public void Init(PokerWindfallSettingsBean bean)
        {
            // Stored first so that EditJackpotEnabled can read the bean once the child sections
            // have been initialised from it.
            this.bean = bean;

            PayoutTablesViewModel.SetCreatablePayoutTableType(CreatablePayoutTableType.Windfall);
            PayoutTablesViewModel.SetPayoutStructureTypes(bean.PayoutStructureTypesDictionary);

            DealMakingAdditionalViewModel.Init(bean);

            JackpotAdditionalViewModel.Init(bean);

            BountyJackpotAdditionalViewModel.Init(bean);

            RecentWinnersAdditionalViewModel.Init(bean);
        }

        /// <summary>
        /// Set jackpots list.
        /// </summary>
        /// <param name="jackpots">jackpot list</param>
        public void SetData(IReadOnlyList<BizLogic.DictionaryService.BLEntityItem> jackpots)
        {
            JackpotAdditionalViewModel.SetData(jackpots);
        }

        public void SetSettings(PokerWindfallSetting windfallSetting)
        {
            this.windfallSetting = windfallSetting;
            // The stored amount is shown until the adjust command replaces it with the amount
            // reported by the jackpot logic.
            Jackpot = windfallSetting.WindfallJackpotAmount;

            JackpotAdditionalViewModel.SetSettings(windfallSetting);

            BountyJackpotAdditionalViewModel.SetSettings(windfallSetting);

            // Selection is by key, so the payout table items must already be loaded for this key
            // to resolve to an entry.
            PayoutTablesViewModel.SelectedKey = windfallSetting.PayoutTableId;

            RecentWinnersAdditionalViewModel.SetSettings(windfallSetting);

            DealMakingAdditionalViewModel.SetSettings(windfallSetting);
        }

        /// <summary>
        /// Save window settings in bean.
        /// </summary>
        /// <param name="windfallSetting">windfall setting to save</param>
        public void Save(PokerWindfallSetting windfallSetting)
        {
            // Writes the jackpot as it is now, whether it came from SetSettings, SetDefault or a
            // completed adjustment.
            windfallSetting.WindfallJackpotAmount = Jackpot;
            // The key of the currently selected payout table item becomes the setting's payout
            // table id, the reverse of the SelectedKey assignment in SetSettings.
            windfallSetting.PayoutTableId = PayoutTablesViewModel.SelectedItem.Key;

            JackpotAdditionalViewModel.Save(windfallSetting);
            BountyJackpotAdditionalViewModel.Save(windfallSetting);
            RecentWinnersAdditionalViewModel.Save(windfallSetting);
            DealMakingAdditionalViewModel.Save(windfallSetting);
        }

        /// <summary>
        /// Currency in this window is changed.
        /// </summary>
        private void OnCurrencyChanged(CurrencyChangedMessage message)
        {
            // Only the format used to display amounts is replaced; the jackpot value itself is
            // left unchanged.
            MoneyFormat = message.MoneyFormat;
        }

        public void SetViewMode()
        {
            // The chained assignment sets true on this view-model and on each listed section,
            // including the jackpot single-selection view-model nested inside the jackpot section.
            IsReadOnly = PayoutTablesViewModel.IsReadOnly = JackpotAdditionalViewModel.IsReadOnly =
                JackpotAdditionalViewModel.JackpotSingleSelectionViewModel.IsReadOnly =
                    DealMakingAdditionalViewModel.IsReadOnly = RecentWinnersAdditionalViewModel.IsReadOnly = true;
            // The bounty section and its nested jackpot view-model get the flag in a separate
            // statement, so both statements are needed to make the whole section read-only.
            BountyJackpotAdditionalViewModel.IsReadOnly = BountyJackpotAdditionalViewModel.JackpotViewModel.IsReadOnly =
                true;
        }
    }
}
