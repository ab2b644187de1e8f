using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.InstantPrizes.View
{
    /// <summary>
    /// The instant prize a mission pays when it is completed: the bonus setting loaded with the
    /// mission with its description, given back on save.
    /// </summary>
    internal class InstantPrizeViewModel : BaseValidateViewModel
    {
        private readonly IMessenger messenger;
        private BonusSettingsBean bean;
        private BLBaseBonusSetting instantPrize;
        private BaseViewModel description;

        public InstantPrizeViewModel(IMessenger messenger)
        {
            this.messenger = messenger;
        }

        public BLBaseBonusSetting InstantPrize
        {
            get => instantPrize;
            private set => SetPropertyValue(ref instantPrize, value);
        }

        /// <summary>
        /// The description of the prize; none without a prize.
        /// </summary>
        public BaseViewModel Description
        {
            get => description;
            private set => SetPropertyValue(ref description, value);
        }

        public void Init(BonusSettingsBean bonusSettingsBean)
        {
            bean = bonusSettingsBean;
        }

        public void SetInstantPrize(BLBaseBonusSetting prize)
        {
            InstantPrize = prize;
            Description = BonusSettingDescriptionViewModelFactory.GetViewModel(prize, bean?.BonusSettingsData);
        }

        public BLBaseBonusSetting Save()
        {
            return InstantPrize;
        }
    }
}
