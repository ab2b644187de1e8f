/*
 * Backs the jackpot editing window: it holds the amount, fee, part of pot and maximum fee, picks
 * the wallet through a single-select list, and tracks that wallet's money format. Validation ties
 * the values together: the fee must be non-zero and no larger than the part of pot, and the
 * maximum fee must be non-zero and no smaller than the fee. Each dependent field is checked again
 * when the field it is compared against changes.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.View
{
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Reports.Common.CurrencyFilter.View;
using System.Collections.Generic;

class EditJackpotSettingsViewModel : SaveViewModel
{
    private readonly IWalletFormatProvider provider;

    private IMoneyFormat moneyFormat;

    private decimal amount;
    private decimal fee;
    private decimal partOfPot;
    private decimal maxFee;

    public EditJackpotSettingsViewModel(ContestSettingBean bean)
    {
        WalletsViewModel = new WalletSingleSelectViewModel();
        // The handler is attached before the codes are set, so no selection change after this
        // point is missed.
        WalletsViewModel.SelectedItemChanged += OnWalletIdChanged;
        WalletsViewModel.SetCurrencyCodes(bean.CurrencyWallets, bean.FormatProvider);

        provider = bean.WalletFormatProvider;

        // The wallet can be changed only when a contest is being created or cloned.
        WalletEditable = bean.OperationType == OperationType.Create || bean.OperationType == OperationType.Clone;
    }


    public WalletSingleSelectViewModel WalletsViewModel { get; }

    public bool WalletEditable { get; }

    /// <summary>
    /// There is no field of its own; the value lives in the wallet selector.
    /// </summary>
    public BLBaseGUID WalletId
    {
        get => WalletsViewModel.SelectedWallet;
        set => WalletsViewModel.SelectWallet(value);
    }

    public IMoneyFormat MoneyFormat
    {
        get => moneyFormat;
        set => SetPropertyValue(ref moneyFormat, value);
    }

    public decimal Amount
    {
        get => amount;
        set => SetPropertyValue(ref amount, value);
    }

    public decimal Fee
    {
        get => fee;
        set
        {
            if (SetPropertyValue(ref fee, value))
            {
                OnFeeChanged();
            }
        }
    }

    public decimal PartOfPot
    {
        get => partOfPot;
        set
        {
            if (SetPropertyValue(ref partOfPot, value))
            {
                OnPartOfPotChanged();
            }
        }
    }

    public decimal MaxFee
    {
        get => maxFee;
        set => SetPropertyValue(ref maxFee, value);
    }


    private void OnWalletIdChanged(GuidItemViewModel itemViewModel)
    {
        MoneyFormat = provider.GetWalletFormat(PocketType.Cash, WalletId);
    }

    /// <summary>
    /// MaxFee is checked against Fee, so a new fee must check it again.
    /// </summary>
    private void OnFeeChanged()
    {
        Validate(nameof(MaxFee));
    }

    /// <summary>
    /// Fee is checked against PartOfPot, so a new part of pot must check it again.
    /// </summary>
    private void OnPartOfPotChanged()
    {
        Validate(nameof(Fee));
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        if (propertyName == nameof(Fee))
        {
            if (Fee == 0)
            {
                yield return new ValidationError(Properties.Resources.VALUE_CANT_BE_EMPTY);
            }
            // For example, a part of pot of 0.02 with a fee of 0.03 fails here, while a fee of
            // 0.01 passes.
            if (PartOfPot < Fee)
            {
                yield return new ValidationError(Properties.Resources.CASH_DROP_VALIDATION_FEE_LESS_POT);
            }
        }

        if (propertyName == nameof(PartOfPot))
        {
            if (PartOfPot == 0)
            {
                yield return new ValidationError(Properties.Resources.VALUE_CANT_BE_EMPTY);
            }
        }

        if (propertyName == nameof(MaxFee))
        {
            if (MaxFee == 0)
            {
                yield return new ValidationError(Properties.Resources.VALUE_CANT_BE_EMPTY);
            }

            // The zero error and the below-fee error can both be returned together, for example a
            // maximum fee of 0 with a fee of 0.01.
            if (MaxFee < Fee)
            {
                yield return new ValidationError(Properties.Resources.CASH_DROP_VALIDATION_MAX_FEE_GREATER_FEE);
            }
        }
    }

    /// <summary>
    /// Stores nothing; CashDropJackpotViewModel reads the values back in its Saved handler.
    /// </summary>
    protected override void Save()
    {
    }
}
}
