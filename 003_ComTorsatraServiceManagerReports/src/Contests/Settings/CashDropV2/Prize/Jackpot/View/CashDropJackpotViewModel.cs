/*
 * Edits a jackpot prize inside the contest settings screen. Init must run first, because
 * SetDefault, SetPrize, Save and the money formatting all read the stored bean. SetDefault or
 * SetPrize fill the private decimal fields, OnJackpotPrizeChanged turns them into the bound
 * strings, and EditJackpot lets a separate window change them. Save builds a new
 * CashDropJackpotPrize from the fields and may write a running jackpot amount back into the bean's
 * contest setting.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.View
{
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Multipliers;
using System.Windows.Input;
using DevExpress.Mvvm;

class CashDropJackpotViewModel : CashDropPrizeViewModel
{
    private readonly SessionContext context;

    private ContestSettingBean bean;

    public CashDropJackpotViewModel(SessionContext context)
    {
        this.context = context;

        EditJackpotCommand = new DelegateCommand(EditJackpot);

        // A placeholder multiplier table built from the defaults; SetPrize replaces it with the
        // prize's own tables.
        var walletRangedValues = new WalletRangedValues(
            defaultMultipliers,
            multiplierSpecification,
            context);
        MultipliersByStakesViewModel = new MultipliersByStakesViewModel(
            walletRangedValues,
            context);
    }


    private string amountString;

    private string feeString;

    private string partOfPotString;

    private string maxFeeString;

    private BLBaseGUID walletId;

    private readonly IValueSpecification multiplierSpecification = new AnyValueSpecification();

    /// <summary>
    /// The default row passed to every WalletRangedValues this class builds.
    /// </summary>
    private readonly RangedValue[] defaultMultipliers = {
        new RangedValue(0.01m, 0)
    };

    /// <summary>
    /// The running jackpot amount read from the contest setting; it is null when the setting holds
    /// none or the contest is being cloned.
    /// </summary>
    private decimal? jackpotAmount;

    /// <summary>
    /// The amount stored on the prize itself, kept so that Save can return it unchanged while a
    /// running jackpot amount exists.
    /// </summary>
    private decimal settingAmount;
    private decimal amount;
    private decimal fee;
    private decimal partOfPot;
    private decimal maxFee;


    public string AmountString
    {
        get => amountString;
        set => SetPropertyValue(ref amountString, value);
    }

    public string FeeString
    {
        get => feeString;
        set => SetPropertyValue(ref feeString, value);
    }

    public string PartOfPotString
    {
        get => partOfPotString;
        set => SetPropertyValue(ref partOfPotString, value);
    }

    public string MaxFeeString
    {
        get => maxFeeString;
        set => SetPropertyValue(ref maxFeeString, value);
    }

    public ICommand EditJackpotCommand { get; }

    private MultipliersByStakesViewModel multipliersByStakesViewModel;

    public MultipliersByStakesViewModel MultipliersByStakesViewModel
    {
        get => multipliersByStakesViewModel;
        private set => SetPropertyValue(ref multipliersByStakesViewModel, value);
    }

    public override void Init(ContestSettingBean bean)
    {
        base.Init(bean);
        this.bean = bean;
    }

    /// <summary>
    /// Leaves amount as it is and takes the wallet from the bean before formatting, because
    /// FormatMoney reads walletId.
    /// </summary>
    public override void SetDefault(ContestSettingBean bean)
    {
        fee = 0.01m;
        maxFee = 0.01m;
        partOfPot = 0.02m;
        walletId = bean.DefaultWalletId;

        OnJackpotPrizeChanged();
    }

    public override void SetReadOnly()
    {
        base.SetReadOnly();

        MultipliersByStakesViewModel.SetReadOnly();
    }

    public override void SetPrize(CashDropPrize prize)
    {
        // A cloned contest drops the copied running amount, so its displayed amount starts from
        // the prize setting.
        if (bean.OperationType == OperationType.Clone)
        {
            bean.ContestSetting.CashDropJackpotAmount = null;
        }

        jackpotAmount = bean.ContestSetting.CashDropJackpotAmount?.Value;

        var jackpotPrize = (CashDropJackpotPrize)prize;
        
        settingAmount = jackpotPrize.Amount;
        // For example, a running amount of 500 over a prize amount of 300 shows 500; with no
        // running amount it shows 300.
        amount = jackpotAmount ?? settingAmount;
        fee = jackpotPrize.Fee;
        maxFee = jackpotPrize.MaxFee;
        partOfPot = jackpotPrize.PartOfPot;
        walletId = jackpotPrize.WalletId;

        OnJackpotPrizeChanged();

        var walletPointsMultipliers = new WalletRangedValues(
            jackpotPrize.Multipliers,
            defaultMultipliers,
            multiplierSpecification,
            context);
        // This replaces the multipliers view model, so a read-only state set earlier must be
        // applied again below.
        MultipliersByStakesViewModel = new MultipliersByStakesViewModel(
            walletPointsMultipliers,
            context);

        if (IsReadOnly)
        {
            MultipliersByStakesViewModel.SetReadOnly();
        }
    }

    public override CashDropPrize Save()
    {
        // The running amount is written back only when one existed and the edited amount differs
        // from it; otherwise the setting is cleared. If a running amount of 500 is edited to 700,
        // the setting becomes 700 in the current wallet, while the prize keeps settingAmount.
        bean.ContestSetting.CashDropJackpotAmount = !jackpotAmount.HasValue || jackpotAmount == amount
            ? (Money?)null
            : new Money(amount, walletId);

        var result = new CashDropJackpotPrize(
            IsDifferByStakes
                ? CashDropPrizeType.JackpotDifferByStakes
                : CashDropPrizeType.Jackpot)
        {
            Amount = jackpotAmount.HasValue
                ? settingAmount
                : amount,
            Fee = fee,
            MaxFee = maxFee,
            PartOfPot = partOfPot,
            WalletId = walletId
        };
        // Multipliers are saved only when prizes differ by stakes; a Jackpot prize keeps an empty
        // list.
        if (IsDifferByStakes)
        {
            var walletRangedValues = MultipliersByStakesViewModel.GetWalletRangedValues();
            result.SetMultipliers(walletRangedValues.Ranges);
        }

        return result;
    }

    /// <summary>
    /// All four strings are formatted with the current walletId, so the wallet field must be
    /// assigned before this call.
    /// </summary>
    private void OnJackpotPrizeChanged()
    {
        AmountString = FormatMoney(amount);
        FeeString = FormatMoney(fee);
        PartOfPotString = FormatMoney(partOfPot);
        MaxFeeString = FormatMoney(maxFee);

        SetWalletId(walletId);
    }

    private string FormatMoney(decimal value)
    {
        return new Money(
            value,
            walletId).ToString(bean.FormatProvider);
    }

    /// <summary>
    /// Copies the fields into a new editor shown as a non-modal window. The fields change only when
    /// the editor raises Saved, so closing it any other way leaves them as they were.
    /// </summary>
    private void EditJackpot()
    {
        var viewModel = new EditJackpotSettingsViewModel(bean)
        {
            Amount = amount,
            Fee = fee,
            PartOfPot = partOfPot,
            MaxFee = maxFee,
            WalletId = walletId
        };
        viewModel.Saved += _ =>
        {
            amount = viewModel.Amount;
            fee = viewModel.Fee;
            partOfPot = viewModel.PartOfPot;
            maxFee = viewModel.MaxFee;
            walletId = viewModel.WalletId;

            OnJackpotPrizeChanged();
        };

        var window = new EditJackpotSettingsWindow(viewModel);

        window.Show();
    }
}
}
