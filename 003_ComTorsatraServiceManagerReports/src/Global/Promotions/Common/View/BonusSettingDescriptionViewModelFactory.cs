using System;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common.View
{
    /// <summary>
    /// Builds the view model that describes a bonus setting, dispatched on its runtime type like
    /// the bonus setting transport converter. No bonus setting has no description.
    /// </summary>
    internal static class BonusSettingDescriptionViewModelFactory
    {
        public static BaseViewModel GetViewModel(BLBaseBonusSetting bonusSetting, BonusSettingsData data)
        {
            switch (bonusSetting)
            {
                case null:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(bonusSetting), $"No description for bonus setting {bonusSetting.GetType().Name}");
            }
        }
    }
}
