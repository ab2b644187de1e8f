/*
 * Base view model for a tournament jackpot dialog that both shows and builds its settings. A
 * subclass supplies Title and calls SetJackpot to fill everything from a TournamentJackpot: the
 * general settings, chance to win, prize pool distribution and payout table. It later calls
 * GetTournamentSettings to read the edited tournament part back. The general part lives in the
 * nested GeneralSettingsViewModel, which exists from construction, while the two child view models
 * are created only by SetJackpot.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;

public abstract class TournamentJackpotViewModel : AsyncSaveViewModel
{
    /// <summary>
    /// Kept for the payout table created in SetJackpot and for the base URL of the help page.
    /// </summary>
    private readonly SessionContext context;
    private decimal chanceToWin;
    private WalletRangedValuesViewModel payoutSettingsViewModel;
    private bool differPayouts;
    private PrizePoolDistributionViewModel prizePoolDistributionViewModel;

    protected TournamentJackpotViewModel(OperationType operationType, SessionContext context)
    {
        this.context = context;
        GeneralSettingsViewModel = new GeneralSettingsViewModel(operationType, context);
        OpenHelpCommand = new DelegateCommand(OpenHelp);
    }

    public GeneralSettingsViewModel GeneralSettingsViewModel { get; }

    public decimal ChanceToWin
    {
        get => chanceToWin;
        set => SetPropertyValue(ref chanceToWin, value);
    }

    public PrizePoolDistributionViewModel PrizePoolDistributionViewModel
    {
        get => prizePoolDistributionViewModel;
        private set => SetPropertyValue(ref prizePoolDistributionViewModel, value);
    }

    public bool DifferPayouts
    {
        get => differPayouts;
        set => SetPropertyValue(ref differPayouts, value);
    }

    public WalletRangedValuesViewModel PayoutSettingsViewModel
    {
        get => payoutSettingsViewModel;
        private set => SetPropertyValue(ref payoutSettingsViewModel, value);
    }

    public abstract string Title { get; }

    public System.Windows.Input.ICommand OpenHelpCommand { get; }

    /// <summary>
    /// General settings are applied first. The two child view models are then replaced through the
    /// private setters, not updated in place.
    /// </summary>
    protected void SetJackpot(TournamentJackpot jackpot)
    {
        GeneralSettingsViewModel.SetSettings(jackpot.GeneralSettings);

        var settings = jackpot.TournamentSettings;
        ChanceToWin = settings.ChanceToWin;
        PrizePoolDistributionViewModel = new PrizePoolDistributionViewModel(settings.PrizePoolDistribution);
        DifferPayouts = settings.DifferPayoutsByBuyIn;
        PayoutSettingsViewModel = 
            new WalletRangedValuesViewModel(settings.PayoutSettings, context)
            {
                RangeColumnHeader = "Buy-in cost"
            };
    }

    /// <summary>
    /// Requires SetJackpot to have run, since both child view models are null until then. General
    /// settings are not part of the result; they are read from GeneralSettingsViewModel.
    /// </summary>
    protected TournamentJackpotSettings GetTournamentSettings()
    {
        var payoutSettings = PayoutSettingsViewModel.GetWalletRangedValues();
        var prizePoolDistribution = PrizePoolDistributionViewModel.GetDistribution();
        return new TournamentJackpotSettings(ChanceToWin, prizePoolDistribution, DifferPayouts, payoutSettings);
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        if (propertyName == nameof(ChanceToWin))
        {
            // Both ends are excluded: 0 and 100 fail, while 0.5 and 99.99 pass.
            if (ChanceToWin <= 0 || ChanceToWin >= 100)
            {
                yield return new ValidationError("Value must be positive and less than 100");
            }
        }
    }

    private void OpenHelp()
    {
        // The page address is built from the session's WebDocPageUrl.
        WebDocPages.DOCS_URL_CREATE_TOURNAMENT_JACKPOT_START.Open(context.WebDocPageUrl);
    }
}
