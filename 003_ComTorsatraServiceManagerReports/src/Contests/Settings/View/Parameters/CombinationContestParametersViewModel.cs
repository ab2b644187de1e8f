/*
 * Shared base for contest parameter panels that choose a game type, a minimum rake and a
 * minimum-three-active-players flag. It also exposes a table filter and a single-selection player
 * access rule through the games and players filter container interfaces. Subclasses supply Save
 * and DocLink.
 */
using System.Collections.ObjectModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters
{
    abstract class CombinationContestParametersViewModel : ContestParametersViewModel, IGamesFilterViewModelContainer, IPlayersFilterViewModelContainer
    {
        /// <summary>
        /// Starts null. It holds a list only after something assigns GameTypes.
        /// </summary>
        ObservableCollection<GuidItemViewModel> gameTypes = null!;
        BLBaseGUID selectedGameType;
        decimal minRake;
        bool minThreeActivePlayers;

        /// <summary>
        /// The table filter is stored under its base type, and Init casts it back, so
        /// GamesFilterViewModel must keep the TablesFilterViewModel given here.
        /// </summary>
        protected CombinationContestParametersViewModel(TablesFilterViewModel tablesFilterViewModel, AccessRuleSingleSelectionViewModel playersFilterViewModel)
        {
            GamesFilterViewModel = tablesFilterViewModel;
            AccessRulesViewModel = playersFilterViewModel;
        }

        public GamesFilterViewModel GamesFilterViewModel { get; }
        public AccessRuleSingleSelectionViewModel AccessRulesViewModel { get; }

        public ObservableCollection<GuidItemViewModel> GameTypes
        {
            get => gameTypes;
            set => SetPropertyValue(ref gameTypes, value);
        }

        public BLBaseGUID SelectedGameType
        {
            get => selectedGameType;
            set => SetPropertyValue(ref selectedGameType, value);
        }

        public decimal MinRake
        {
            get => minRake;
            set => SetPropertyValue(ref minRake, value);
        }

        public bool MinThreeActivePlayers
        {
            get => minThreeActivePlayers;
            set => SetPropertyValue(ref minThreeActivePlayers, value);
        }

        public override void Init(ContestSettingBean bean)
        {
            // The base step sets IsEditMode first. The table filter is then initialized from the
            // same bean with false as its second argument.
            base.Init(bean);

            ((TablesFilterViewModel)GamesFilterViewModel).Init(bean, false);
        }

        public override void SetDefault(ContestSettingBean bean)
        {
            // Defaults to the bean's Texas Hold'em game type. The base SetDefault has an empty
            // body, so skipping it changes nothing.
            SelectedGameType = bean.ClubGameTypes.TexasHoldem;
        }
    }
}
