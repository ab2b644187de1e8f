/*
 * Extends the shared windfall game-parameters section for poker. On top of what the base reads and
 * saves, it carries the chosen levels structure into and out of the setting, tracks the current
 * game type and opens the game speed help page. SetSettings and Save both run the base first and
 * only then handle LevelsStructureId, so the base's own handling is finished before the levels
 * structure is read or written.
 */
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common.View.General.Game;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure.View;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// Windfall Game Parameters section view-model of a poker game: the levels structure and the
    /// game speed.
    /// </summary>
    internal class WindfallPokerGameParametersViewModel : WindfallGameParametersViewModel
    {
        private readonly WebDocPageUrl webDocPageUrl;
        /// <summary>
        /// Held only in memory: SetSettings and Save neither read nor write it, so it changes only
        /// through GameChanged.
        /// </summary>
        private BLBaseGUID gameType;

        public WindfallPokerGameParametersViewModel(
            PokerLevelsStructureSingleSelectionViewModel levelsStructureItemsViewModel,
            WindafallGameSpeedPokerViewModel gameSpeedViewModel,
            WebDocPageUrl webDocPageUrl)
            : base(levelsStructureItemsViewModel, gameSpeedViewModel)
        {
            this.webDocPageUrl = webDocPageUrl;
            // The same game speed object goes to the base and is also kept here under its poker
            // type, so its poker-specific members can be reached without a cast.
            WindafallGameSpeedPokerViewModel = gameSpeedViewModel;
            // The command is created without a can-execute check, so the help link is always
            // available.
            OpenGameSpeedDocLinkCommand = new DelegateCommand(OpenGameSpeedDocLink);
        }

        public WindafallGameSpeedPokerViewModel WindafallGameSpeedPokerViewModel { get; }

        public ICommand OpenGameSpeedDocLinkCommand { get; }

        /// <summary>
        /// The game type of the chosen poker game.
        /// </summary>
        public BLBaseGUID GameType
        {
            get => gameType;
            private set => SetPropertyValue(ref gameType, value);
        }

        /// <summary>
        /// Another poker game was chosen.
        /// </summary>
        public void GameChanged(BLBaseGUID gameType)
        {
            GameType = gameType;
        }

        /// <inheritdoc />
        public override void SetSettings(PokerWindfallSetting windfallSetting)
        {
            base.SetSettings(windfallSetting);
            LevelsStructureSingleSelectionViewModel.SelectedKey = windfallSetting.LevelsStructureId;
        }

        /// <inheritdoc />
        public override void Save(PokerWindfallSetting windfallSetting)
        {
            base.Save(windfallSetting);
            windfallSetting.LevelsStructureId = LevelsStructureSingleSelectionViewModel.SelectedKey;
        }

        private void OpenGameSpeedDocLink()
        {
            WebDocPages.DOCS_URL_POKER_TABLE_GAME_SPEED_MODE.Open(webDocPageUrl);
        }
    }
}
