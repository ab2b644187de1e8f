/*
 * Edits the settings that every jackpot kind shares: name, wallet, current amount and initial
 * amount. SetSettings loads a GeneralJackpotSettings and keeps it. GetSettings either updates that
 * same object in Edit mode or builds a new one in any other mode. Each change of the selected
 * wallet updates the money format and the initial amount tooltip.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.View;

public class GeneralSettingsViewModel : BaseValidateViewModel
{
    private readonly OperationType operationType;
    private readonly SessionContext context;
    private GeneralJackpotSettings settings;
    private string name;
    private bool isWalletReadOnly;
    private decimal currentAmount;
    private decimal initialAmount;
    private IMoneyFormat moneyFormat;

    public GeneralSettingsViewModel(OperationType operationType, SessionContext context)
    {
        this.operationType = operationType;
        this.context = context;
        var walletSelectorService = new WalletSelectorService(context);
        // Only wallets with the External attribute are offered.
        var walletCategories = walletSelectorService.GetCategories(WalletAttribute.External);
        WalletsViewModel = new WalletSingleSelectViewModel();
        // The handler is attached before SelectFirst so that, if selecting raises
        // SelectedItemChanged, MoneyFormat is already set for the first wallet.
        WalletsViewModel.SelectedItemChanged += OnWalletIdChanged;
        WalletsViewModel.SetCurrencyCodes(walletCategories, context.ServerFormatProvider);
        WalletsViewModel.SelectFirst();
    }

    public bool IsEditMode => operationType == OperationType.Edit;

    public string Name
    {
        get => name;
        set => SetPropertyValue(ref name, value);
    }

    public WalletSingleSelectViewModel WalletsViewModel { get; }
    private BLBaseGUID WalletId => WalletsViewModel.SelectedWallet;

    public IMoneyFormat MoneyFormat
    {
        get => moneyFormat;
        private set => SetPropertyValue(ref moneyFormat, value);
    }

    public bool IsWalletReadOnly
    {
        get => isWalletReadOnly;
        set => SetPropertyValue(ref isWalletReadOnly, value);
    }

    public decimal CurrentAmount
    {
        get => currentAmount;
        set
        {
            // The initial amount warning compares both values, so a changed current amount re-runs
            // it. For example, lowering the current amount from 500 to 200 while the initial
            // amount is 300 now warns.
            if (SetPropertyValue(ref currentAmount, value))
            {
                Validate(nameof(InitialAmount));
            }
        }
    }

    public decimal InitialAmount
    {
        get => initialAmount;
        set
        {
            SetPropertyValue(ref initialAmount, value);
            // The tooltip text depends on the amount, so it is refreshed on every set.
            OnPropertyChanged(nameof(InitialAmountTooltip));
        }
    }

    public string InitialAmountTooltip
    {
        get
        {
            // A zero or negative amount shows the words "initial amount"; 250 shows as Money in
            // the selected wallet, formatted by the server format provider.
            var text = InitialAmount <= 0 ?
                "initial amount" :
                new Money(InitialAmount, WalletId).ToString(context.ServerFormatProvider);
            return "If jackpot is less than " + text + " system will automatically add money to jackpot";
        }
    }

    public void SetSettings(GeneralJackpotSettings settings)
    {
        this.settings = settings;
        // In Add mode the loaded name is ignored, so Name keeps its current value, which is null
        // on a new instance, until the user enters one.
        if (operationType != OperationType.Add)
        {
            Name = settings.Name;
        }

        WalletsViewModel.SelectWallet(settings.WalletId);
        CurrentAmount = settings.CurrentAmount;
        InitialAmount = settings.InitialAmount;
    }

    public GeneralJackpotSettings GetSettings()
    {
        // Edit mode writes only the two amounts into the object given to SetSettings, so that call
        // must come first; the name and wallet stay as loaded.
        if (IsEditMode)
        {
            settings.CurrentAmount = CurrentAmount;
            settings.InitialAmount = InitialAmount;
        }
        else
        {
            // Any mode other than Edit builds a new object with a current amount of 0.
            settings = new GeneralJackpotSettings(Name, WalletsViewModel.SelectedWallet, 0, InitialAmount);
        }
        return settings;
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        if (propertyName == nameof(Name) && string.IsNullOrEmpty(Name))
        {
            yield return new ValidationError("Value can't be empty");
        }
        if (propertyName == nameof(InitialAmount) && IsEditMode && InitialAmount > CurrentAmount)
        {
            // Reported with ErrorType.Warning, for example when the initial amount is 300 and the
            // current amount is 200.
            yield return new ValidationError(ErrorType.Warning,
                "The min amount is higher than the current amount.\n" +
                "When the jackpot is drawn, the current amount will be increased to the minimum");
        }
    }

    private void OnWalletIdChanged(GuidItemViewModel walletItem)
    {
        // The format uses the Cash pocket of the newly selected wallet.
        MoneyFormat = context.ServerFormatProvider.GetWalletFormat(PocketType.Cash, walletItem.Key);
        OnPropertyChanged(nameof(InitialAmountTooltip));
    }
}
