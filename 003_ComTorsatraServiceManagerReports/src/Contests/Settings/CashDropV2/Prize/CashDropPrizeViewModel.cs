/*
 * Base edit model for cash drop prize panels. Subclasses load a prize with SetPrize and produce
 * one with Save. Init must run before SetWalletId, because it stores the wallet format provider
 * that SetWalletId uses to build MoneyFormat for the cash pocket. Init also sets IsEditMode from
 * the bean's operation type.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize
{
    abstract class CashDropPrizeViewModel : BaseValidateViewModel
    {
        public abstract void SetPrize(CashDropPrize prize);
        public abstract CashDropPrize Save();

        public bool IsEditMode
        {
            get { return isEditMode; }
            set { SetPropertyValue(ref isEditMode, value); }
        }

        public IMoneyFormat MoneyFormat
        {
            get { return moneyFormat; }
            set { SetPropertyValue(ref moneyFormat, value); }
        }

        public bool IsDifferByStakes
        {
            get { return isDifferByStakes; }
            set { SetPropertyValue(ref isDifferByStakes, value); }
        }

        /// <summary>
        /// Overrides should call this base so that the provider and edit mode are set up.
        /// </summary>
        public virtual void Init(ContestSettingBean bean)
        {
            provider = bean.WalletFormatProvider;
            IsEditMode = bean.OperationType == OperationType.Edit;
        }

        public virtual void SetDefault(ContestSettingBean bean)
        {
        }

        public virtual void SetReadOnly()
        {
            IsReadOnly = true;
        }

        /// <summary>
        /// Throws NullReferenceException if Init has not stored a provider yet.
        /// </summary>
        protected void SetWalletId(BLBaseGUID walletId)
        {
            MoneyFormat = provider.GetWalletFormat(PocketType.Cash, walletId);
        }

        private IWalletFormatProvider provider;
        private bool isEditMode;
        private IMoneyFormat moneyFormat;
        private bool isDifferByStakes;
    }
}
