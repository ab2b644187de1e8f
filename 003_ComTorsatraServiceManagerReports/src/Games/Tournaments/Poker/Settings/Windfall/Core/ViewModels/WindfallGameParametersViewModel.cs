/*
 * Serves as the abstract base for Windfall game parameter sections, owning a levels structure
 * selector and a game speed view-model. Subclasses override Init, SetDefault, SetSettings and Save
 * and call the base version to keep both children in step. Levels structure items are loaded
 * separately through SetLevelsStructures, and server errors are routed to the selector.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common.View.General.Game;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// Windfall game section root abstract view-model.
    /// </summary>
    internal abstract class WindfallGameParametersViewModel : BaseValidateViewModel
    {
        /// <summary>
        /// Protected so that subclasses can read game-specific data from the bean after Init has
        /// stored it.
        /// </summary>
        protected PokerWindfallSettingsBean bean;

        private readonly GameSpeedWindfallViewModel gameSpeedWindfallViewModel;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="levelsStructureItemsViewModel">level structure view-model</param>
        /// <param name="gameSpeedWindfallViewModel">game speed view-model</param>
        protected WindfallGameParametersViewModel(
            PokerLevelsStructureSingleSelectionViewModel levelsStructureItemsViewModel,
            GameSpeedWindfallViewModel gameSpeedWindfallViewModel)
        {
            LevelsStructureSingleSelectionViewModel = levelsStructureItemsViewModel;
            this.gameSpeedWindfallViewModel = gameSpeedWindfallViewModel;
        }

        public PokerLevelsStructureSingleSelectionViewModel LevelsStructureSingleSelectionViewModel { get; }

        /// <summary>
        /// Init the page
        /// </summary>
        public virtual void Init(PokerWindfallSettingsBean bean)
        {
            this.bean = bean;

            // The read-only flag is copied to both children once, at Init time. It therefore has
            // to be set before Init, because later changes to IsReadOnly are not passed on by this
            // class.
            gameSpeedWindfallViewModel.IsReadOnly = IsReadOnly;
            LevelsStructureSingleSelectionViewModel.IsReadOnly = IsReadOnly;
        }

        /// <summary>
        /// Sets the settings
        /// </summary>
        public virtual void SetSettings(PokerWindfallSetting windfallSetting)
        {
            gameSpeedWindfallViewModel.SetSettings(windfallSetting);
        }

        /// <summary>
        /// Sets the page default
        /// </summary>
        public virtual void SetDefault()
        {
            gameSpeedWindfallViewModel.SetDefault();
            // Selects the first entry of whatever Items holds when this is called, so the levels
            // structures should be loaded before SetDefault.
            LevelsStructureSingleSelectionViewModel.SelectFirst();
        }

        /// <summary>
        /// Levels Structure server error handler.
        /// </summary>
        /// <param name="error">error message</param>
        public void OnLevelStructureServerError(string error)
        {
            LevelsStructureSingleSelectionViewModel.SetServerError(error);
        }

        /// <summary>
        /// Set all available levels structures's collection.
        /// </summary>
        /// <param name="levelsStructures">levels structures</param>
        public void SetLevelsStructures(IReadOnlyList<PokerLevelsStructureDictionaryItem> levelsStructures)
        {
            // Replaces the whole item collection rather than changing it in place, mapping each
            // dictionary entry's guid, name, zero-ante flag and editable flag. An empty list
            // leaves the selector with no items.
            LevelsStructureSingleSelectionViewModel.Items =
                new ObservableCollection<PokerLevelsStructureItemViewModel>(
                    levelsStructures.Select(levelsStructure => new PokerLevelsStructureItemViewModel(
                        levelsStructure.Guid, levelsStructure.Name,
                        levelsStructure.HasZeroAnteLevel, levelsStructure.Editable)));
        }

        /// <summary>
        /// Save to bean.
        /// </summary>
        /// <param name="windfallSetting">windfall setting object to save into</param>
        public virtual void Save(PokerWindfallSetting windfallSetting)
        {
            // Only the game speed values are written here; the levels structure selection is saved
            // by the subclasses.
            gameSpeedWindfallViewModel.Save(windfallSetting);
        }
    }
}
