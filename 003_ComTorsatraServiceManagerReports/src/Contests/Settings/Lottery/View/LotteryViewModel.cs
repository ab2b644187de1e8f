/*
 * Backs the lottery contest settings screen. Its bindable properties hold the lottery parameters,
 * and private fields hold the points table, the minimum hole cards used and the wallet points
 * multipliers. Init reads the poker combinations from the contest setting bean and builds a
 * starting points table. SetDefault fills a new contest, and SetParameters loads saved
 * LotteryContestSettingParameters. Two commands open separate windows whose save callbacks write
 * their results back into the private fields. Save copies every property and field into a new
 * LotteryContestSettingParameters, and ValidateProperty reports errors for the rake and the ticket
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using CSharpFunctionalExtensions;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Constants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery.View
{
    internal class LotteryViewModel : ContestParametersViewModel, IPlayersFilterViewModelContainer, IGamesFilterViewModelContainer
    {
        private readonly SessionContext context;
        private bool minThreeActivePlayers;
        private decimal minRake;
        private bool shouldBeTrusted;

        private string ticketNumberPrefix;
        private int nearestWeekDay;
        private ObservableCollection<ItemViewModel<int>> weekDays;

        /// <summary>
        /// Starting multiplier ranges: a single RangedValue built from 0.01 and 1, used until
        /// SetParameters or the multipliers window supplies other ranges.
        /// </summary>
        private readonly RangedValue[] defaultMultipliers = new[]
        {
            new RangedValue(0.01M, decimal.One),
        };

        /// <summary>
        /// Reassigned rather than changed in place: WithRanges and the multipliers window's Saved
        /// handler each store a new instance here, and Save reads whichever was assigned last.
        /// </summary>
        private WalletRangedValues walletPointsMultipliers;

        public LotteryViewModel(
            TablesFilterViewModel tableFilterViewModel,
            AccessRuleSingleSelectionViewModel playersFilterViewModel,
            SessionContext context)
        {
            this.context = context;
            // Built from DateTimeConstants.WeekDays; SetDefault takes the key of the first item,
            // so this list must not be empty.
            WeekDays = ComboUtils.GetItemViewModels(DateTimeConstants.WeekDays);
            OpenMultipliersCommand = new DelegateCommand(OpenMultipliers);
            // The property is typed as GamesFilterViewModel but holds the TablesFilterViewModel
            // passed in here, and Init casts it back, so that cast relies on this assignment.
            GamesFilterViewModel = tableFilterViewModel;
            AccessRulesViewModel = playersFilterViewModel;
            CombinationAndRewardsEditCommand = new DelegateCommand(CombinationAndRewardEdit);
            walletPointsMultipliers = new WalletRangedValues(defaultMultipliers, new PositiveValueSpecification(), context);
        }

        public GamesFilterViewModel GamesFilterViewModel { get; }
        public AccessRuleSingleSelectionViewModel AccessRulesViewModel { get; }
        public ICommand CombinationAndRewardsEditCommand { get; }


        public bool MinThreeActivePlayers
        {
            get => minThreeActivePlayers;
            set => SetPropertyValue(ref minThreeActivePlayers, value);
        }

        public decimal MinRake
        {
            get => minRake;
            set => SetPropertyValue(ref minRake, value);
        }

        public bool ShouldBeTrusted
        {
            get => shouldBeTrusted;
            set => SetPropertyValue(ref shouldBeTrusted, value);
        }

        public ICommand OpenMultipliersCommand { get; }

        public string TicketNumberPrefix
        {
            get => ticketNumberPrefix;
            set => SetPropertyValue(ref ticketNumberPrefix, value);
        }

        public int NearestWeekDay
        {
            get => nearestWeekDay;
            set => SetPropertyValue(ref nearestWeekDay, value);
        }

        public ObservableCollection<ItemViewModel<int>> WeekDays
        {
            get => weekDays;
            set => SetPropertyValue(ref weekDays, value);
        }

        public override bool RegistrationRequiredEnabled => false;

        public override WebDocPage DocLink => WebDocPages.DOCS_URL_CONTESTS_LOTTERY_START;

        /// <summary>
        /// Init sets combinations and pointsTable first. minHoleCardsUsed stays 0 until
        /// SetParameters or the points structure form's save callback sets it.
        /// </summary>
        private IReadOnlyDictionary<BLBaseGUID, string> combinations;
        private IReadOnlyList<LotteryPointsTableRow> pointsTable;
        private int minHoleCardsUsed;


        public override void Init(ContestSettingBean bean)
        {
            base.Init(bean);
            combinations = bean.LotteryPokerCombination;
            // The table built from the combinations is only a starting value; SetParameters and
            // SavePointsTable replace it whole.
            pointsTable = Init(bean.LotteryPokerCombination);
            ((TablesFilterViewModel)GamesFilterViewModel).Init(bean, true);
        }

        /// <summary>
        /// Builds one row per combination in the dictionary's enumeration order. Each row gets 0 as
        /// its second argument and, as its third, the position of the following row, or null for
        /// the last one. With three combinations A, B and C (count 3): A gets 1, B gets 2, and C,
        /// where i equals count - 1, gets null. An empty dictionary yields an empty list.
        /// </summary>
        private static IReadOnlyList<LotteryPointsTableRow> Init(IReadOnlyDictionary<BLBaseGUID, string> combinations)
        {
            var pointsTable = new List<LotteryPointsTableRow>();
            var i = 0;
            var count = combinations.Count;
            foreach (var combination in combinations)
            {
                var id = combination.Key;
                var rowToAdd = new LotteryPointsTableRow(id, 0, i == count - 1 ? (int?)null : ++i);
                pointsTable.Add(rowToAdd);
            }

            return pointsTable;
        }

        public override void SetDefault(ContestSettingBean bean)
        {
            MinRake = 0.01M;
            ShouldBeTrusted = true;
            TicketNumberPrefix = "AA";
            // MinThreeActivePlayers is not set here and keeps its current value.
            NearestWeekDay = WeekDays.First().Key;
        }

        public override void SetParameters(ContestSettingParameters contestSettingParameters)
        {
            var lotteryParameters = (LotteryContestSettingParameters)contestSettingParameters;
            MinThreeActivePlayers = lotteryParameters.MinThreeActivePlayers;
            MinRake = lotteryParameters.MinRake;
            ShouldBeTrusted = lotteryParameters.ParticipantsShouldBeTrusted;
            // The ranges from the saved parameters are stored back into the field that Save and
            // OpenMultipliers read.
            walletPointsMultipliers = walletPointsMultipliers.WithRanges(lotteryParameters.PointsMultipliers);
            // Replaces the table Init built; combinations is not touched, so the points form still
            // receives the bean's combinations.
            pointsTable = lotteryParameters.PointsTable;
            minHoleCardsUsed = lotteryParameters.MinHoleCardsUsed;
            TicketNumberPrefix = lotteryParameters.TicketNumberPrefix;
            NearestWeekDay = lotteryParameters.DayOfTheWeekToDraw;
        }

        private void OpenMultipliers()
        {
            var multipliersViewModel = new PointsMultipliersViewModelFactory(context)
                .Lottery(walletPointsMultipliers, IsReadOnly);
            // The field changes only when Saved fires. Until then, Save and any further
            // OpenMultipliers call see the previous multipliers.
            multipliersViewModel.Saved += _ => walletPointsMultipliers = multipliersViewModel.GetPointsMultipliers();
            var window = new PointsMultipliersWindow(multipliersViewModel);
            window.Show();
        }

        private void CombinationAndRewardEdit()
        {
            // The form receives the current combinations, table and hole-card minimum. Its Save
            // delegate is SavePointsTable, so edits reach this view model only through that
            // callback.
            var f = new LotteryPointsStructureForm(combinations, pointsTable, minHoleCardsUsed)
            {
                Save = SavePointsTable
            };
            if (IsReadOnly)
            {
                f.SetReadonly();
            }
            f.Show();
        }

        private void SavePointsTable(IReadOnlyList<LotteryPointsTableRow> pointsTable, int minHoleCardsUsed)
        {
            this.pointsTable = pointsTable;
            this.minHoleCardsUsed = minHoleCardsUsed;
        }

        public override ContestSettingParameters Save()
        {
            // nearestWeekDay is the field behind NearestWeekDay, so both give the same value. The
            // multipliers are applied through SetPointsMultipliers after construction.
            var lotteryParameters = new LotteryContestSettingParameters(
                MinThreeActivePlayers,
                MinRake,
                pointsTable,
                nearestWeekDay)
            {
                MinHoleCardsUsed = minHoleCardsUsed,
                ParticipantsShouldBeTrusted = ShouldBeTrusted,
                TicketNumberPrefix = TicketNumberPrefix
            };
            lotteryParameters.SetPointsMultipliers(walletPointsMultipliers.Ranges);
            return lotteryParameters;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only an exact zero produces this error, and only when MinRake is the property being
            // validated.
            if (propertyName == nameof(MinRake) && minRake == Decimal.Zero)
            {
                yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
            }

            if (propertyName == nameof(TicketNumberPrefix))
            {
                // Null, empty or one-character prefixes produce the error; the test looks at
                // length alone.
                if (string.IsNullOrEmpty(ticketNumberPrefix) || ticketNumberPrefix.Length < 2)
                {
                    yield return new ValidationError("Value must be two letters");
                }
            }
        }
    }

}
