/*
 * Tests the contest setting editor's parts against a GameServer registered on a fixed channel: the
 * schedule tab and its period calendars, the restrictions tab, the settings list in the Server
 * Explorer, the multipliers dialog, and the parameters of several contest types. ContestsSession
 * does the shared setup once and hands each test a logged-in server. Most tests build a model,
 * convert it to its transport form and back, and compare fields, so each checks both directions of
 * one conversion. The view model tests call Init before OnLoad or SetDefault, and read values only
 * after Save has written them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Bonus;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.PokerHighHandBonusParameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.PokerHighHandBonusParameters.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedMultiSelectorControl;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

using DevExpress.Mvvm;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Contests
{
    /// <summary>
    /// A login to a server stand-in of the Contests tests' own.
    /// </summary>
    internal static class ContestsSession
    {
        /// <summary>
        /// Key under which the channel is registered and at which every test logs in; Login uses
        /// it, so the two always agree.
        /// </summary>
        public const string Url = "http://contests.test/";

        /// <summary>
        /// A static constructor runs once, before any member of the class is first used, so the
        /// channel and the contest registrations are set up a single time for all tests, before the
        /// first Login.
        /// </summary>
        static ContestsSession()
        {
            // Binds a GameServer to the channel key, so a login at that key reaches this server
            // and the rows, constants and ids the tests expect come from it.
            ServerManager.Instance.SetChannel(Url, new GameServer());
            // Registers the contest reports, so that the Server Explorer has the Contests folder
            // and its "Contest settings" node that Node looks up.
            ContestsRegistrator.Register();
        }

        /// <summary>
        /// Each test gets its own connection, but every connection goes to the same channel and the
        /// same server object.
        /// </summary>
        public static Task<ServerConnect> Login() => ReportsSession.LoginAt(Url);

        /// <summary>
        /// Wraps a plain id string, so tests can write wallet, game and combination ids as text.
        /// </summary>
        public static BLBaseGUID Guid(string value) => new BLBaseGUID(value);

        /// <summary>
        /// The node of the Server Explorer's Contests folder with the caption.
        /// </summary>
        public static BLReportNode Node(string caption) =>
            ReportNodesManager.Instance.GetNodes(ServerExplorer.NAME).Last(n => n.Caption == "Contests").Children.Single(n => n.Caption == caption);

        /// <summary>
        /// The contest settings list's row of the name.
        /// </summary>
        public static async Task<ContestSettingsReport> FindByName(IServer server, string name)
        {
            // A new explorer per call, so no filter or rows left over from another test affect the
            // lookup.
            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, Node("Contest settings"));
            // Single throws when no row, or more than one row, has the name, so a wrong or
            // duplicated name fails loudly.
            return explorer.Rows.Cast<ContestSettingsReport>().Single(row => row.Name == name);
        }
    }

    /// <summary>
    /// The parts of the contest setting editor that are in the build: the schedule tab, the
    /// multipliers dialog, and the parameters of cash drop, cash drop V2 prizes and
    /// poker high-hand bonus contests to and from the server's transport.
    /// </summary>
    public class ContestSettingsPartsTests
    {
        /// <summary>
        /// The time zones offered by the schedule tab; the tests only ever select one of these two.
        /// </summary>
        private static readonly string[] TimeZones = { "Europe/London", "Asia/Tokyo" };

        /// <summary>
        /// Pairs an operation with a setting, which is the form the view models' Init expects; Edit
        /// loads the stored values and Create starts from defaults.
        /// </summary>
        private static ContestSettingBean Bean(OperationType operation, ContestSetting setting)
        {
            return new ContestSettingBean { OperationType = operation, ContestSetting = setting };
        }

        [Fact]
        public async Task ScheduleTabLoadsAStoredWeeklyScheduleAndSavesItToTheServersForm()
        {
            var server = await ContestsSession.Login();
            var setting = new ContestSetting
            {
                Status = ContestSettingStatus.Enabled,
                Schedule = new ContestSchedule(ContestSchedulePeriod.Weekly)
                {
                    TimeZoneId = "Asia/Tokyo",
                    StartDate = new DateTime(2031, 3, 5, 14, 30, 0),
                    FinishDate = new DateTime(2031, 6, 4, 8, 0, 0),
                    PeriodsCount = 3
                }
            };
            // A fresh Messenger per view model keeps its messages within this test.
            var viewModel = new ScheduleViewModel(TimeZones, new Messenger());
            // Init must come before OnLoad, which reads the setting from the bean that Init gives
            // it.
            viewModel.Init(Bean(OperationType.Edit, setting));

            viewModel.OnLoad();

            // A stored Weekly schedule selects the weekly period view model, and the edit mode
            // reaches that child as well as the tab.
            var weekly = Assert.IsType<WeeklyViewModel>(viewModel.PeriodViewModel);
            Assert.True(viewModel.IsEditMode && weekly.IsEditMode);
            Assert.Equal("Asia/Tokyo", viewModel.TimeZoneViewModel.SelectedTimeZoneId);
            // The stored dates round to the whole period: from the day's start, to the day's last minute.
            Assert.Equal(new DateTime(2031, 3, 5), weekly.ScheduleStartDate);
            // Because the stored schedule has a finish date, the weekly view shows the schedule as
            // disabled on that date.
            Assert.True(weekly.DisableSchedule);
            Assert.Equal(new DateTime(2031, 6, 4, 23, 59, 0), weekly.DisableScheduleDate);
            Assert.Equal(3, weekly.LotteryPeriod);

            // Save writes the view's values back into setting.Schedule, so the round trip below
            // checks what was saved, not what was first stored.
            viewModel.Save();
            // Converts the saved schedule to the server's form and then back to the model, so both
            // directions are checked at once.
            var transport = setting.Schedule.Create(server);
            var schedule = transport.Create(server);

            // The period travels as a string id; the Weekly enum value maps to the
            // "contest-period-weekly" id.
            Assert.Equal("contest-period-weekly", transport.type.value);
            Assert.Equal(ContestSchedulePeriod.Weekly, schedule.Type);
            Assert.Equal("Asia/Tokyo", schedule.TimeZoneId);
            // The 14:30 start was saved as the day's midnight, and the 08:00 finish as 23:59 of
            // its day, as loaded.
            Assert.Equal(new DateTime(2031, 3, 5), schedule.StartDate);
            Assert.Equal(new DateTime(2031, 6, 4, 23, 59, 0), schedule.FinishDate);
            Assert.Equal(3, schedule.PeriodsCount);
        }

        [Fact]
        public async Task DailyActivityWindowTravelsToTheMinuteAndAnUnknownPeriodIdIsRefused()
        {
            var server = await ContestsSession.Login();
            var schedule = new ContestSchedule(ContestSchedulePeriod.Daily)
            {
                TimeZoneId = "Europe/London",
                StartDate = new DateTime(2031, 1, 1),
                ActivityPeriodFrom = new TimeSpan(9, 0, 0),
                ActivityPeriodTo = new TimeSpan(17, 30, 0)
            };

            // A Daily schedule with a 09:00 to 17:30 activity window and no finish date.
            var transport = schedule.Create(server);
            var back = transport.Create(server);

            // The end of the window goes out as the last moment of its minute and comes back as the minute.
            Assert.Equal(59, transport.activityPeriodTo.second);
            Assert.Equal(new TimeSpan(9, 0, 0), back.ActivityPeriodFrom);
            Assert.Equal(new TimeSpan(17, 30, 0), back.ActivityPeriodTo);
            // No finish date was set, so none comes back from the transport form.
            Assert.Null(back.FinishDate);

            // An id with no matching period makes the conversion back throw
            // ArgumentOutOfRangeException rather than pick some default period.
            transport.type = new TGuid { value = "no-such-period" };
            Assert.Throws<ArgumentOutOfRangeException>(() => transport.Create(server));
        }

        [Fact]
        public void PeriodsRoundDatesToTheirCalendar()
        {
            // A Wednesday afternoon at 14:30, used as the date to round for every period kind.
            var wednesday = new DateTime(2031, 3, 5, 14, 30, 0);

            // A week starts on Monday, so the Wednesday rounds back two days to that Monday's
            // midnight.
            Assert.Equal(new DateTime(2031, 3, 3), new WeeklyPeriod().GetPeriodStart(wednesday));
            // The next week starts on the following Monday, seven days after the period start.
            Assert.Equal(new DateTime(2031, 3, 10), new WeeklyPeriod().GetNextPeriodStart(wednesday));
            // A period's end is the last minute before the next start: Sunday at 23:59, not Monday
            // at midnight.
            Assert.Equal(new DateTime(2031, 3, 9, 23, 59, 0), new WeeklyPeriod().GetPeriodEnd(wednesday));
            // The next monthly period starts on the first day of the following month.
            Assert.Equal(new DateTime(2031, 4, 1), new MonthlyPeriod().GetNextPeriodStart(wednesday));
            // The yearly period ends at 23:59 on the last day of the year.
            Assert.Equal(new DateTime(2031, 12, 31, 23, 59, 0), new YearlyPeriod().GetPeriodEnd(wednesday));
            // The hourly period of 14:30 is 14:00 to 15:00, so the next one starts at 15:00.
            Assert.Equal(new DateTime(2031, 3, 5, 15, 0, 0), new HourlyPeriod().GetNextPeriodStart(wednesday));
            // At midnight the hourly period that ends there is the one before.
            Assert.Equal(new DateTime(2031, 3, 4, 23, 0, 0), new HourlyPeriod().GetPeriodStart(new DateTime(2031, 3, 5)));
        }

        [Fact]
        public void ScheduleRulesWarnOfShortContestsAndRefuseAFinishBeforeTheStart()
        {
            // Create operation with an empty setting, so every field starts from the tab's
            // defaults.
            var viewModel = new ScheduleViewModel(TimeZones, new Messenger());
            viewModel.Init(Bean(OperationType.Create, new ContestSetting()));
            // The time zone is chosen before the period, which then resets to defaults.
            viewModel.TimeZoneViewModel.SelectedTimeZoneId = "Europe/London";
            // Choosing a period resets every period to its defaults.
            viewModel.PeriodViewModel = viewModel.PeriodViewModelList.OfType<OnlyOnceViewModel>().Single();
            // The cast is safe, since the line above assigned an OnlyOnceViewModel.
            var onlyOnce = (OnlyOnceViewModel)viewModel.PeriodViewModel;

            onlyOnce.StartDate = new DateTime(2040, 5, 1, 12, 0, 0);
            // A finish only 30 seconds after the start gives this error, which counts as critical.
            onlyOnce.FinishDate = new DateTime(2040, 5, 1, 12, 0, 30);
            Assert.Contains(Errors(onlyOnce, nameof(OnlyOnceViewModel.FinishDate)), error => error.Error == "Finish date must be later than Start date");
            Assert.True(onlyOnce.HasCriticalErrors);

            // With the finish a day after the start, no error of any kind is left.
            onlyOnce.FinishDate = new DateTime(2040, 5, 2);
            Assert.False(onlyOnce.HasErrors);
            // Save returns the schedule model, whose Type comes from the chosen period view.
            Assert.Equal(ContestSchedulePeriod.OnlyOnce, onlyOnce.Save().Type);

            // A weekly view built on the same time zone view model, without the tab's reset.
            var weekly = new WeeklyViewModel(viewModel.TimeZoneViewModel);
            weekly.ScheduleStartDate = new DateTime(2040, 5, 2);
            // This start date only gives a warning, and a warning does not count among the
            // critical errors.
            Assert.Equal(ErrorType.Warning, Errors(weekly, nameof(WeeklyViewModel.ScheduleStartDate)).Single().ErrorType);
            Assert.False(weekly.HasCriticalErrors);
        }

        private static IEnumerable<ValidationError> Errors(PeriodViewModel viewModel, string propertyName)
        {
            // GetErrors returns groups of ValidationErrors; this flattens them into single
            // ValidationError items. Cast throws if any item is of another type.
            return viewModel.GetErrors(propertyName).Cast<ValidationErrors>().SelectMany(errors => errors.Errors);
        }

        [Fact]
        public async Task ContestSettingsReportIsRegisteredAndListsTheSettingsByNameAndStatus()
        {
            var server = await ContestsSession.Login();
            var node = ContestsSession.Node("Contest settings");
            // Open the node, then read its rows and the current filter from the same explorer.
            var explorer = new ServerExplorer();

            await explorer.OpenNode(server, node);

            var weekly = explorer.Rows.Cast<ContestSettingsReport>().Single(row => row.Name == "Weekly cash drop");
            // ContestType.Value is the display text, while Type below is the enum.
            Assert.Equal("Cash Drop V2", weekly.ContestType.Value);
            Assert.Equal("Enabled", weekly.Status);
            Assert.Equal(ContestSchedulePeriod.Weekly, weekly.SchedulePeriod);
            // The weekly setting's start date comes from the server's stored schedule.
            Assert.Equal(new DateTime(2026, 1, 5), weekly.StartDate);

            // The filter object lives on the explorer; changing it has no effect until LoadReport
            // runs again.
            var filter = (BLContestSettingsFilter)explorer.CurrentFilter;
            // Clearing the Status selection lets disabled settings into the result.
            filter.Status.Selected = false;
            // The name filter with surrounding spaces and in lower case still matches "Spring cash
            // drop", as the next assertion requires.
            filter.Name = " spring ";
            await explorer.LoadReport();
            var rows = explorer.Rows.Cast<ContestSettingsReport>().ToList();
            // Every row left after the reload must be the disabled spring setting.
            Assert.All(rows, row => Assert.Equal(("Spring cash drop", "Disabled"), (row.Name, row.Status)));
            var spring = rows.Single(row => row.Guid.Value == "contest-setting-spring-lottery");
            Assert.Equal((ContestType.CashDrop, ContestSchedulePeriod.OnlyOnce), (spring.Type, spring.SchedulePeriod));
            // An OnlyOnce finish at the month's last day comes back at 23:59.
            Assert.Equal(new DateTime(2026, 5, 31, 23, 59, 0), spring.FinishDate);
        }

        [Fact]
        public void RestrictionsDefaultToAllSitesAndHideFinishedContestsForOnePeriod()
        {
            var faces = new GroupedMultiSelectViewModel<string>();
            // One group of sites with two keys; the restrictions tab selects among these.
            faces.Init(new Dictionary<string, IReadOnlyList<string>> { { "Sites", new[] { "main", "mobile" } } });
            var bean = Bean(OperationType.Edit, new ContestSetting());
            // Only Hours and Days are offered as period types for showing finished contests.
            bean.ShowContestPeriodTypes = new Dictionary<ShowInactiveContestsPeriodType, string>
            {
                { ShowInactiveContestsPeriodType.Hours, "hours" }, { ShowInactiveContestsPeriodType.Days, "days" }
            };
            var viewModel = new RestrictionsViewModel(faces);
            viewModel.Init(bean);
            // Defaults: all sites selected, finished contests shown for 1 day, priority 100.
            viewModel.SetDefault();
            Assert.Equal(new[] { "main", "mobile" }, faces.SelectedKeys);
            Assert.Equal((true, 1, ShowInactiveContestsPeriodType.Days, 100), (viewModel.ShowContest, viewModel.ShowContestPeriod, viewModel.ShowContestPeriodType, viewModel.Priority));

            // A hidden hourly setting shows finished contests for one hour once made visible.
            var hidden = new ContestSetting
            {
                HiddenContests = true,
                AvailableOnFace = new[] { "mobile" },
                Schedule = new ContestSchedule(ContestSchedulePeriod.Hourly),
                Priority = 7
            };
            // OnLoad replaces the default site selection with the setting's own, here only
            // "mobile".
            viewModel.OnLoad(hidden);
            Assert.Equal(new[] { "mobile" }, faces.SelectedKeys);
            // A hidden setting loads with ShowContest off; its hourly schedule picks Hours as the
            // period type, with a period of 1.
            Assert.Equal((true, false, 1, ShowInactiveContestsPeriodType.Hours), (viewModel.HiddenContest, viewModel.ShowContest, viewModel.ShowContestPeriod, viewModel.ShowContestPeriodType));

            // The player filter option is dropped when the parameters lose their filter.
            viewModel.VisibleOnlyByPlayerFilterEnabled = true;
            viewModel.VisibleOnlyByPlayerFilter = true;
            // Turning the option's availability off after setting the option means Save writes
            // false, not the true that was set.
            viewModel.VisibleOnlyByPlayerFilterEnabled = false;
            // Save writes into the setting; a hidden contest saves a period of 0 and no period
            // type, while its priority of 7 is kept.
            viewModel.Save(hidden);
            Assert.Equal((false, 0, (ShowInactiveContestsPeriodType?)null, 7), (hidden.VisibleOnlyByPlayerFilter, hidden.ShowInactiveContestsPeriod, hidden.ShowInactiveContestsPeriodType, hidden.Priority));

            viewModel.HiddenContest = false;
            viewModel.ShowContest = true;
            // A period of 0 for a visible contest that shows finished contests is a critical
            // error.
            viewModel.ShowContestPeriod = 0;
            Assert.True(viewModel.HasCriticalErrors);
            viewModel.ShowContestPeriod = 3;
            // With a period of 3, Save writes 3 and the Hours type chosen at load.
            viewModel.Save(hidden);
            Assert.Equal((3, (ShowInactiveContestsPeriodType?)ShowInactiveContestsPeriodType.Hours), (hidden.ShowInactiveContestsPeriod, hidden.ShowInactiveContestsPeriodType));
        }

        [Fact]
        public async Task MultipliersDialogKeepsATableForEachGeneralWalletAndSendsThem()
        {
            var server = await ContestsSession.Login();
            var context = new SessionContext(server);
            // Only the EUR wallet has a stored table: 1 point from 0.01 and 3 points from a stake
            // of 5.
            var stored = new[] { new RangedValues(ContestsSession.Guid("wallet-eur"), new[] { new RangedValue(0.01m, 1m), new RangedValue(5m, 3m) }) };
            // The second table holds the default ranges, 1 point from 0.01, used for wallets with
            // no stored table.
            var multipliers = new WalletRangedValues(stored, new[] { new RangedValue(0.01m, 1m) }, new PositiveValueSpecification(), context);

            // The lottery form of the dialog, opened read-only.
            var viewModel = new PointsMultipliersViewModelFactory(context).Lottery(multipliers, isReadOnly: true);

            Assert.True(viewModel.MultiplierIsInteger && viewModel.IsReadOnly);
            Assert.Equal("Tables high stake", viewModel.WalletMultipliersViewModel.RangeColumnHeader);
            var ranges = viewModel.GetPointsMultipliers().Ranges;
            // The dialog adds a USD table that was not stored and puts it first, so there is one
            // table per wallet the session offers.
            Assert.Equal(new[] { "wallet-usd", "wallet-eur" }, ranges.Select(range => range.WalletId.Value));
            // The stored EUR table keeps both its values, 1 and 3.
            Assert.Equal(new[] { 1m, 3m }, ranges[1].Values.Select(value => value.Value));

            var back = ranges.CreateTransport().Create();
            // The transport round trip must give back tables equal to the dialog's ranges.
            Assert.Equal(ranges, back);
        }

        [Fact]
        public async Task CashDropParametersGoToTheServerAndBack()
        {
            var server = await ContestsSession.Login();
            // The session's constants map enum values to the server's string ids in
            // CreateTransport.
            var constants = SessionDataCache.Instance[server].Constants;
            var parameters = new CashDropContestSettingParameters
            {
                JackpotFee = 0.5m,
                JackpotMaxFee = 2m,
                JackpotPartOfPot = 1m,
                JackpotWalletType = ContestsSession.Guid("wallet-usd"),
                PayoutDateType = CashDropPayoutDateType.NearestWeekday,
                PayoutWeekDay = 5,
                PayoutDayTime = new TimeSpan(18, 0, 0),
                DifferPayoutByTableStake = true,
                FilterByNumberOfHands = true,
                NumberOfHands = 30
            };
            parameters.SetPointsMultipliers(new[] { new RangedValues(ContestsSession.Guid("wallet-usd"), new[] { new RangedValue(0.01m, 2m) }) });

            // Only the payout type changes form on the way out; the amounts, counts and times are
            // taken over as values.
            var transport = parameters.CreateTransport(constants);
            var back = transport.Create(server);

            // NearestWeekday goes out as its string id and returns as the same enum value.
            Assert.Equal("cash-drop-payout-nearest-weekday", transport.payoutDateType.value);
            Assert.Equal(CashDropPayoutDateType.NearestWeekday, back.PayoutDateType);
            Assert.Equal(new TimeSpan(18, 0, 0), back.PayoutDayTime);
            Assert.Equal((0.5m, 2m, 1m, 5, 30), (back.JackpotFee, back.JackpotMaxFee, back.JackpotPartOfPot, back.PayoutWeekDay, back.NumberOfHands));
            // The points multipliers set on the parameters return equal after the round trip.
            Assert.Equal(parameters.PointsMultipliers, back.PointsMultipliers);
        }

        [Fact]
        public async Task CashDropV2PrizesKeepTheirKindAndDropEmptyMultiplierTables()
        {
            var server = await ContestsSession.Login();
            // Maps cash drop V2 prize types to the server's ids and back, using the ids in the
            // session's constants.
            var converter = new CashDropPrizeTypeEnumConverter(SessionDataCache.Instance[server].Constants.CashDropPrizeTypeIds);
            var jackpot = new CashDropJackpotPrize(CashDropPrizeType.JackpotDifferByStakes)
            {
                Amount = 100m, Fee = 0.1m, MaxFee = 1m, PartOfPot = 0.2m, WalletId = ContestsSession.Guid("wallet-eur")
            };
            // Two multiplier tables: EUR with a value of 2, and USD whose only value is 0.
            jackpot.SetMultipliers(new[]
            {
                new RangedValues(ContestsSession.Guid("wallet-eur"), new[] { new RangedValue(0.01m, 2m) }),
                new RangedValues(ContestsSession.Guid("wallet-usd"), new[] { new RangedValue(0.01m, 0m) })
            });

            // The prize type goes into the transport as an id, and the way back maps that id to
            // the enum again.
            var jackpotTransport = jackpot.ConvertToTransport(converter.CreateId(jackpot.PrizeType).PrepareGuid());
            var jackpotBack = jackpotTransport.Create(converter.CreateEnum(jackpotTransport.prizeTypes.GetBaseGUID()));

            Assert.Equal("cash-drop-prize-jackpot-differ-by-stakes", jackpotTransport.prizeTypes.value);
            Assert.Equal(CashDropPrizeType.JackpotDifferByStakes, jackpotBack.PrizeType);
            Assert.Equal((100m, 0.1m, 1m, 0.2m), (jackpotBack.Amount, jackpotBack.Fee, jackpotBack.MaxFee, jackpotBack.PartOfPot));
            // Only the EUR table returns; the USD table, whose only value is 0, is dropped.
            Assert.Equal("wallet-eur", jackpotBack.Multipliers.Single().WalletId.Value);

            var pool = new CashDropPrizePoolPrize(CashDropPrizeType.PrizePool) { PrizePool = new Money(250m, ContestsSession.Guid("wallet-usd")) };
            // The way back is given the enum directly here, without the converter.
            var poolBack = pool.ConvertToTransport(converter.CreateId(pool.PrizeType).PrepareGuid()).Create(CashDropPrizeType.PrizePool);
            Assert.Equal(250m, poolBack.PrizePool.Value);
            Assert.Equal("wallet-usd", poolBack.PrizePool.WalletId.Value);
            // A prize pool with no multipliers set comes back with an empty list, not null.
            Assert.Empty(poolBack.Multipliers);

            var bonus = new CashDropBonusByStakesPrize();
            var tab = new CashDropBonusTab { WalletId = ContestsSession.Guid("wallet-eur") };
            tab.SetRows(new[] { new CashDropBonusTabRow { Threshold = 2m, MaxPrizes = 3 } });
            bonus.SetTabs(new[] { tab });
            var constants = SessionDataCache.Instance[server].Constants;
            // A bonus prize travels inside the V2 parameters, and the constants give it its prize
            // type id.
            var bonusTransport = new CashDropV2ContestSettingParameters { PrizeDropsNumber = 2, PrizeSettings = bonus }.ConvertToTransport(constants);
            // The way back must rebuild the same prize class, CashDropBonusByStakesPrize, from
            // that id.
            var bonusBack = Assert.IsType<CashDropBonusByStakesPrize>(bonusTransport.Create(server).PrizeSettings);
            Assert.Equal("cash-drop-prize-bonuses-differ-by-stakes", bonusTransport.prizeSettings.prizeTypes.value);
            var row = bonusBack.Tabs.Single().Rows.Single();
            // MaxPrizes is nullable; the row's 3 comes back as a value, not null.
            Assert.Equal(("wallet-eur", 2m, (int?)3), (bonusBack.Tabs.Single().WalletId.Value, row.Threshold, row.MaxPrizes));
        }

        [Fact]
        public async Task TournamentsLeaderboardTablesKeepTheirRowsAndConditions()
        {
            var server = await ContestsSession.Login();
            var tables = new[]
            {
                new TltPointsTable(new[] { new TltPointsTableRow(1, null, 100m), new TltPointsTableRow(null, 10m, 20m) }, 1m, "buyIn > 5"),
                new TltPointsTable { LosersPoints = 0m }
            };
            var parameters = new TournamentLbpTableContestSettingParameters(tables);

            var back = parameters.CreateTransport().Create(server);

            // The condition text travels as it is, and a missing condition comes back as null, not
            // as empty text.
            Assert.Equal(new[] { "buyIn > 5", null }, back.Tables.Select(table => table.Condition));
            // A row set by percent has no place and keeps null for Places.
            Assert.Equal(new int?[] { 1, null }, back.Tables[0].Rows.Select(row => row.Places));
            Assert.Equal(10m, back.Tables[0].Rows[1].Percents);
            Assert.Equal(100m, back.Tables[0].Rows[0].Points);
            // A table without rows comes back with an empty list.
            Assert.Empty(back.Tables[1].Rows);
            // No points multipliers were set, so the list comes back empty.
            Assert.Empty(back.PointsMultipliers);
        }

        [Fact]
        public async Task HighCombinationRewardsGoToTheServerAndBack()
        {
            var server = await ContestsSession.Login();
            var rows = new[]
            {
                new CombinationsAndRewardsTableRow(ContestsSession.Guid("combination-pair")) { PointsForWin = 1, PointsForFold = 1 },
                new CombinationsAndRewardsTableRow(ContestsSession.Guid("combination-flush")) { PointsForWin = 5, PointsForLoss = 3, PointsForFold = 2 }
            };
            // The constructor takes the game type, the rows, the three-active-players flag and the
            // minimum rake, in the order the assertion below reads them.
            var parameters = new HighHandAccumulateLbpContestSettingParameters(ContestsSession.Guid("game-names-texas-holdem"), rows, true, 0.5m)
            {
                PlayerMustWentToShowdown = true
            };
            parameters.SetPointsMultipliers(new[] { new RangedValues(ContestsSession.Guid("wallet-usd"), new[] { new RangedValue(0.01m, 1m), new RangedValue(10m, 4m) }) });

            var back = parameters.CreateTransport().Create(server);

            // CombinationMustIncludeBothPocketCards was never set, so it comes back false.
            Assert.Equal(("game-names-texas-holdem", true, 0.5m, true, false),
                         (back.GameType.Value, back.MinThreeActivePlayers, back.MinRake, back.PlayerMustWentToShowdown, back.CombinationMustIncludeBothPocketCards));
            // The pair row sets no PointsForLoss and keeps it null; the flush row keeps 3.
            Assert.Equal(new int?[] { null, 3 }, back.CombinationsAndRewards.Select(row => row.PointsForLoss));
            Assert.Equal("combination-flush", back.CombinationsAndRewards[1].CombinationId.Value);
            // Multipliers of two ranges, 1 point from 0.01 and 4 points from 10, come back equal.
            Assert.Equal(parameters.PointsMultipliers, back.PointsMultipliers);
        }

        [Fact]
        public async Task HighHandBonusParametersAndGameTypeConfigComeFromTheServersForm()
        {
            var server = await ContestsSession.Login();
            // Game type, minimum combination and the three-active-players flag are passed to the
            // constructor; the rest are properties.
            var parameters = new PokerHighHandBonusContestSettingParameters(ContestsSession.Guid("game-names-omaha"), ContestsSession.Guid("combination-flush"), true)
            {
                MinRake = 0.25m,
                WinWithoutShowdown = true
            };

            // This conversion back takes no server.
            var back = parameters.CreateTransport().Create();
            // The config is built from the server's transport form; the game type arrives only as
            // an id.
            var config = new HighHandBonusGameTypeConfig(new THhbGameTypeConfig
            {
                gameType = new TGuid { value = "game-names-omaha" },
                minCombinations = new[] { new TCombination { guid = new TGuid { value = "combination-flush" }, name = "Flush", group = "High" } },
                showBothPocketCardsFlag = true
            }, server);

            Assert.Equal(("game-names-omaha", "combination-flush", true, 0.25m, true, false),
                         (back.GameType.Value, back.MinCombination.Value, back.MinThreeActivePlayers, back.MinRake, back.WinWithoutShowdown, back.CombinationMustIncludeBothPocketCards));
            // The game type name, which is not in the transport form, is resolved from its id
            // through the server.
            Assert.Equal("Omaha", config.GameTypeName);
            // The combination's name comes from the transport form's own name field.
            Assert.Equal("Flush", config.MinCombinations.Single().Name);
            Assert.True(config.ShowBothPocketCardsFlag);
        }
    }
}
