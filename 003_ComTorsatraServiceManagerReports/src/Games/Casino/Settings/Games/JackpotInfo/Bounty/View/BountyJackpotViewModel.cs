/*
 * Shared base for the create and edit bounty jackpot editors. Load flags the model as loading and
 * awaits the subclass's LoadSettings. On success, SetJackpotSettings builds the appearance and
 * payouts child models and fills both prize tables, and SaveSettings later reads those models back
 * into a new settings object. Because the child models exist only after a successful load,
 * SaveSettings must run after one. IsPrizesByBuyIn chooses which prize table, and which settings
 * constructor, is used.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

abstract class BountyJackpotViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
{
    /// <summary>
    /// Kept for subclasses and for child models built after loading.
    /// </summary>
    protected readonly SessionContext context;

    private AppearanceViewModel? appearanceViewModel;
    private decimal chanceToWin;
    private bool isPrizesByBuyIn;
    private bool differPayoutsByBuyIn;
    private WalletRangedValuesViewModel? payoutsViewModel;

    protected BountyJackpotViewModel(OperationType operationType, SessionContext context)
    {
        this.context = context;
        OperationType = operationType;

        // Created up front so an edit subclass can fill them inside LoadSettings, before
        // SetJackpotSettings runs.
        GeneralSettingsViewModel = new GeneralSettingsViewModel(operationType, context);
        PrizesByPercentViewModel = new PrizesByPercentViewModel();
        PrizesByBuyInViewModel = new PrizesByBuyInViewModel();

        OpenDocCommand = new DelegateCommand(() => WebDocPages.DOCS_URL_BOUNTY_JACKPOT.Open(context.WebDocPageUrl));
    }

    public OperationType OperationType { get; }
    public GeneralSettingsViewModel GeneralSettingsViewModel { get; }
    public AppearanceViewModel? AppearanceViewModel
    {
        get => appearanceViewModel;
        private set => SetPropertyValue(ref appearanceViewModel, value);
    }
    public decimal ChanceToWin
    {
        get => chanceToWin;
        set => SetPropertyValue(ref chanceToWin, value);
    }
    public bool IsPrizesByBuyIn
    {
        get => isPrizesByBuyIn;
        // The setter always updates both tables' IsSelected, even when the value is unchanged, so
        // exactly one table is marked selected.
        set
        {
            SetPropertyValue(ref isPrizesByBuyIn, value);
            PrizesByPercentViewModel.IsSelected = !value;
            PrizesByBuyInViewModel.IsSelected = value;
        }
    }
    public PrizesByPercentViewModel PrizesByPercentViewModel { get; }
    public bool DifferPayoutsByBuyIn
    {
        get => differPayoutsByBuyIn;
        set => SetPropertyValue(ref differPayoutsByBuyIn, value);
    }
    public WalletRangedValuesViewModel? PayoutsViewModel
    {
        get => payoutsViewModel;
        private set => SetPropertyValue(ref payoutsViewModel, value);
    }
    public PrizesByBuyInViewModel PrizesByBuyInViewModel { get; }
    public ICommand OpenDocCommand { get; }

    public async Task Load()
    {
        // If the load fails, IsLoading is still cleared but no child models are created.
        IsLoading = true;
        var settingsResult = await LoadSettings();
        if (settingsResult.IsLoaded)
        {
            SetJackpotSettings(settingsResult.Value);
        }

        IsLoading = false;
    }

    protected abstract Task<CallResult<BountyJackpotSettings>> LoadSettings();

    /// <summary>
    /// Both prize tables are filled whatever the mode, so switching IsPrizesByBuyIn later keeps
    /// both sets of rows.
    /// </summary>
    private void SetJackpotSettings(BountyJackpotSettings settings)
    {
        AppearanceViewModel = new AppearanceViewModel(settings.Appearance, context);
        ChanceToWin = settings.ChanceToWinJackpotPercent;
        IsPrizesByBuyIn = settings.IsPrizesByBuyIn;
        PrizesByPercentViewModel.SetPrizes(settings.PrizesByPercent);
        PrizesByBuyInViewModel.SetPrizes(settings.PrizesByBuyIn);
        DifferPayoutsByBuyIn = settings.DifferPayoutsByBuyIn;
        PayoutsViewModel = new WalletRangedValuesViewModel(settings.BuyinSettings, context)
        {
            RangeColumnHeader = "Buy-in cost"
        };
    }

    protected BountyJackpotSettings SaveSettings()
    {
        // Winners from the winners table are copied into the appearance first, since that
        // appearance object goes into either result.
        AppearanceViewModel.Appearance.SetWinners(AppearanceViewModel.WinnersViewModel.Winners);
        // In buy-in mode the payouts, DifferPayoutsByBuyIn and percent prizes are not passed on;
        // in percent mode the buy-in prizes are not.
        if (IsPrizesByBuyIn)
        {
            var prizes = PrizesByBuyInViewModel.GetPrizes();
            return new BountyJackpotSettings(AppearanceViewModel.Appearance, ChanceToWin, prizes, context);
        }

        var payouts = PayoutsViewModel!.GetWalletRangedValues();
        var prizesByPercent = PrizesByPercentViewModel.GetPrizes();
        return new BountyJackpotSettings(
            AppearanceViewModel.Appearance,
            ChanceToWin,
            DifferPayoutsByBuyIn,
            payouts,
            prizesByPercent,
            context);
    }

    #region validation

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        if (propertyName == nameof(ChanceToWin))
        {
            var chance = ChanceToWin;
            // Allowed range is above 0 up to 100: 0 fails, 0.01 and 100 pass, 100.5 fails.
            if (chance <= 0 || chance > 100)
            {
                yield return new ValidationError("Value must be positive and less than or equal to 100", false);
            }
        }
    }

    #endregion
}
