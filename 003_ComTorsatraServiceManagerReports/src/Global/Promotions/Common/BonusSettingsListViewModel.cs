/*
 * View models for the list of bonus settings an editor holds. `SetData` replaces the list with one
 * item per setting, and `GetBonusSettings` reads the settings back in their current order. The
 * remove command drops an item unless the list is read-only. Each item shows its setting's
 * `ToString` text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common
{
    /// <summary>
    /// The list of the bonuses an editor pays, each shown by its description; a bonus can be
    /// dropped from it unless the list is read-only.
    /// </summary>
    internal class BonusSettingsListViewModel : BaseViewModel
    {
        private readonly BonusService bonusService;

        private BonusSettingsData data;

        public BonusSettingsListViewModel(BonusService bonusService)
        {
            this.bonusService = bonusService;
            // The command can run only for a non-null item while `IsReadOnly` is false.
            RemoveCommand = new DelegateCommand<BonusSettingItemViewModel>(Remove, item => item != null && !IsReadOnly);
        }

        public ObservableCollection<BonusSettingItemViewModel> BonusList { get; } = new ObservableCollection<BonusSettingItemViewModel>();

        public ICommand RemoveCommand { get; }

        public void SetData(IEnumerable<BLBaseBonusSetting> bonusSettings, BonusSettingsData bonusSettingsData)
        {
            data = bonusSettingsData;
            // The old items are cleared before the new ones are added. A null sequence leaves the
            // list empty.
            BonusList.Clear();
            foreach (var bonusSetting in bonusSettings ?? Enumerable.Empty<BLBaseBonusSetting>())
            {
                BonusList.Add(new BonusSettingItemViewModel(bonusSetting));
            }
        }

        public List<BLBaseBonusSetting> GetBonusSettings()
        {
            // Returns a new list that holds the same setting objects the items wrap, in display
            // order.
            return BonusList.Select(item => item.BonusSetting).ToList();
        }

        private void Remove(BonusSettingItemViewModel item)
        {
            BonusList.Remove(item);
        }
    }

    /// <summary>
    /// A bonus in the bonus settings list.
    /// </summary>
    internal class BonusSettingItemViewModel : BaseViewModel
    {
        public BonusSettingItemViewModel(BLBaseBonusSetting bonusSetting)
        {
            BonusSetting = bonusSetting;
        }

        public BLBaseBonusSetting BonusSetting { get; }

        /// <summary>
        /// Recomputed on every read from the setting's `ToString`.
        /// </summary>
        public string Description => BonusSetting.ToString();
    }
}
