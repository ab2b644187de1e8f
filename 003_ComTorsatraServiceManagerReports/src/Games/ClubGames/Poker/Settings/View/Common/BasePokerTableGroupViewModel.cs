using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common
{
    /// <summary>
    /// A tab of the table group editor: filled from the presets and then from a setting (or its
    /// defaults for a new one), written back into the setting on saving; read-only in view mode.
    /// </summary>
    internal abstract class BasePokerTableGroupViewModel : BaseValidateViewModel
    {
        /// <summary>
        /// Takes what the editor loaded before opening (the used tags...); nothing by default.
        /// </summary>
        public virtual void SetPreset(PokerTableGroupPresets presets)
        {
        }

        /// <summary>
        /// The values of a new table group.
        /// </summary>
        public abstract void SetDefault();

        /// <summary>
        /// The values of the setting opened or cloned.
        /// </summary>
        public abstract void SetSettings(PokerTableGroupSetting pokerTableGroupSetting);

        /// <summary>
        /// Writes the tab's values into the setting to save.
        /// </summary>
        public abstract void Save(PokerTableGroupSetting pokerTableGroupSetting);

        public virtual void SetViewMode()
        {
            IsReadOnly = true;
        }

        /// <summary>
        /// The editor edits a boost pool, not a table group.
        /// </summary>
        public virtual void SetBoostMode()
        {
        }

        /// <summary>
        /// The editor edits a kept setting: what may not change once created is locked.
        /// </summary>
        public virtual void SetEditMode()
        {
        }
    }
}
