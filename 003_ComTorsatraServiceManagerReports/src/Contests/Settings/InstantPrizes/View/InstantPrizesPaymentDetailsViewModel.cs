using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.InstantPrizes.View
{
    /// <summary>
    /// Contest parameters that pay an instant prize; the editor stores the prize with the setting.
    /// </summary>
    internal interface IInstantPrizesPaymentDetailsViewModelContainer
    {
        InstantPrizesPaymentDetailsViewModel InstantPrizesPaymentDetailsViewModel { get; }
    }

    /// <summary>
    /// The instant prize a contest pays: the bonus setting loaded with the contest setting, given
    /// back on save.
    /// </summary>
    internal class InstantPrizesPaymentDetailsViewModel : BaseValidateViewModel
    {
        private BLBaseBonusSetting instantPrize;

        public BLBaseBonusSetting InstantPrize
        {
            get => instantPrize;
            set => SetPropertyValue(ref instantPrize, value);
        }

        public void Init(ContestSettingBean bean)
        {
            IsReadOnly = bean.OperationType == OperationType.View;
        }

        public void SetInstantPrize(BLBaseBonusSetting prize)
        {
            InstantPrize = prize;
        }

        public BLBaseBonusSetting Save()
        {
            return InstantPrize;
        }
    }
}
