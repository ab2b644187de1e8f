/*
 * Drives the tournament parts of the reports layer end to end: payout tables, tournament settings,
 * schedules, tournament search and setting passwords. Each test first logs in to the game server,
 * which the static constructor registers once for the whole class, and may then grant feature keys
 * for that connection. It then works through view models or repositories and asserts on what a
 * save and a reload return. The server and the FeatureManager and SessionDataCache singletons are
 * shared by every test, so stored objects outlive a test; each name gets a fresh Guid so tests
 * never find each other's tables or settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.History;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Disable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.Tests.Reports.Poker;
using Com.Torsatra.ServiceManager.TransportLayer;

using DevExpress.Mvvm.Xpf;

using NodaTime;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Tournaments
{
    /// <summary>
    /// The Tournaments/Common jobs through their own view models, repositories and CommManagers to a
    /// server stand-in of its own, logged in as the admin.
    /// </summary>
    public class TournamentsTests
    {
        /// <summary>
        /// Key under which the channel is registered and the address every Login connects to; the
        /// two must stay the same string, or LoginAt reaches no channel.
        /// </summary>
        private const string Url = "http://tournaments.test/";

        /// <summary>
        /// A static constructor runs once, before the first test touches the class, so every test
        /// talks to the same GameServer instance and sees what earlier tests stored.
        /// </summary>
        static TournamentsTests()
        {
            ServerManager.Instance.SetChannel(Url, new GameServer());
        }

        /// <summary>
        /// Features are granted per connection and only after login, because AddFeature needs the
        /// ServerConnect that LoginAt returns. With no arguments nothing is granted, and
        /// licensed-only kinds are then refused, as the second test asserts.
        /// </summary>
        private static async Task<ServerConnect> Login(params FeatureKeys[] features)
        {
            var server = await ReportsSession.LoginAt(Url);
            foreach (var feature in features)
            {
                // The config item carries the feature's enum name; one item is added for each key
                // passed, in the order given.
                FeatureManager.Instance.AddFeature(feature, new BLFeatureConfigItem(feature.ToString(), null), server);
            }

            return server;
        }

        /// <summary>
        /// The editor as its window joins it: choosing a kind of table runs the type-changed command,
        /// as the view's combo box does.
        /// </summary>
        private static PayoutStructuresViewModel CreatePayoutTableViewModel(IServer server)
        {
            // Every dependency is a real service on the same server connection, so saves and loads
            // go through the repository and CommManagers rather than through fakes.
            var viewModel = new PayoutStructuresViewModel(new PokerPayoutTableRepository(server), new AdminPermissionService(server),
                new FeaturesService(server), new DialogService(), new SessionContext(server));
            // The handler runs on every change of SelectedPayoutStructureType, including a change
            // made inside Create, Edit or View. The tests rely on PayoutStructureViewModel being
            // built by the time those calls return.
            viewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(PayoutStructuresViewModel.SelectedPayoutStructureType))
                {
                    viewModel.PayoutStructureTypeChangedCommand.Execute(null);
                }
            };
            return viewModel;
        }

        /// <summary>
        /// Names the setting in the editor's first language and plays it in Texas Hold'em, as an admin does.
        /// </summary>
        internal static void NameAndGame(TournamentSettingViewModel viewModel, string name)
        {
            // First throws InvalidOperationException if the editor has no localized texts. Only
            // the first language's name is set, which the saves in these tests accept.
            viewModel.TournamentSettingGeneralViewModel.LocalizedTextViewModels.First().Name = name;
            viewModel.TournamentSettingGeneralViewModel.GameSelectionSingleSelectViewModel.SelectedKey = "TexasHoldemNL";
        }

        /// <summary>
        /// Turns the StructureSaved event into an awaitable task, so a test can await the save's
        /// result.
        /// </summary>
        private static Task<AsyncCallEventArgs> Save(PayoutStructuresViewModel viewModel)
        {
            var saved = new TaskCompletionSource<AsyncCallEventArgs>();
            // The handler is attached before SaveCommand runs, so a result raised synchronously is
            // still caught. TrySetResult ignores any later raise, and the handler is never
            // detached, because each view model is saved only once.
            viewModel.StructureSaved += result => saved.TrySetResult(result);
            viewModel.SaveCommand.Execute(null);
            return saved.Task;
        }

        [Fact]
        public async Task PayoutTableIsCreatedOfTheLicensedKindsEditedAndLockedOnceASettingUsesIt()
        {
            // Only POKER_TOURNAMENTS is granted, so of the three kinds asked for below, just
            // cash-by-place is licensed.
            var server = await Login(FeatureKeys.POKER_TOURNAMENTS);

            // Only the kinds whose features the server has are offered; a new table starts with
            // one column in which the first place takes everything.
            var create = CreatePayoutTableViewModel(server);
            // Single fails if more than one kind is offered. That proves TicketsByPrizePool and
            // Windfall are filtered out for lack of their features.
            create.Create(new[] { PayoutStructureType.CashByPlace, PayoutStructureType.TicketsByPrizePool, PayoutStructureType.Windfall });
            Assert.Equal(PayoutStructureType.CashByPlace, create.PayoutStructureTypes.Single().Key);
            Assert.True(create.PayoutStructureViewModel.ContainsItems);
            create.Name = "Top heavy " + Guid.NewGuid();
            // The awaited value is the StructureSaved argument: IsLoaded reports success and
            // ChangedObjects holds the new list row.
            var result = await Save(create);
            Assert.True(result.IsLoaded);
            var row = result.ChangedObjects.Cast<BLPayoutTablesListItem>().Single();
            Assert.True(row.Editable);
            Assert.Equal(PayoutStructureType.CashByPlace, row.StructureTypeId);

            // Editing loads the stored rows back into the editor.
            var repository = new PokerPayoutTableRepository(server);
            // A cash-by-place table comes back as a BLFloatPayoutTable, so the cast holds for this
            // kind; GetBase turns the list row's Guid into the id the repository takes.
            var stored = (BLFloatPayoutTable)(await repository.GetPayoutTableById(row.Guid.GetBase())).Value;
            var column = stored.Columns.Single();
            // The default column covers players range (2, -1), and place range (1, 1) holds 100
            // percent: with one column, first place takes the whole pool.
            Assert.Equal(new BLIntRangeFilter(2, -1), column.PlayersRange);
            Assert.Equal(100m, column.PayoutPercents[new BLIntRangeFilter(1, 1)]);
            var edit = CreatePayoutTableViewModel(server);
            await edit.Edit(PayoutStructureType.CashByPlace, row.Guid.GetBase());
            Assert.Equal(create.Name, edit.Name);
            Assert.True(edit.PayoutStructureViewModel.ContainsItems);
            // Loading another table leaves one total per column, and a zero may follow down a column of zeros.
            var structure = (FloatPayoutStructureViewModel)edit.PayoutStructureViewModel;
            // One column with two places: first gets 100 and second 0, so the column total is
            // still 100.
            structure.SetItems(new BLFloatPayoutTable(edit.Name, new[] { new FloatPayoutStructureColumn(new BLIntRangeFilter(2, -1),
                new[] { new BLIntRangeFilter(1, 1), new BLIntRangeFilter(2, 2) }, new[] { 100m, 0m }) }, null));
            // Validates row 1, the second place, in the column named by the single total summary
            // item, entering 0. A null Result means the zero is accepted below the 100 above it.
            var cell = new RowCellValidationArgs(1, Assert.Single(structure.TotalSummaryItems).Name, 0m);
            structure.ValidateCellCommand.Execute(cell);
            Assert.Null(cell.Result);

            // Viewing shows the stored table read-only and offers no save.
            var view = CreatePayoutTableViewModel(server);
            await view.View(PayoutStructureType.CashByPlace, row.Guid.GetBase());
            // Name, editor read-only state and structure read-only state are compared as one
            // tuple, so a mismatch in any of them fails together.
            Assert.Equal((create.Name, true, true), (view.Name, view.IsReadOnly, view.PayoutStructureViewModel.IsReadOnly));
            Assert.False(view.SaveCommand.CanExecute(null));

            // Listing is filtered by kind: the new table appears under CashByPlace, and no
            // Windfall item carries its name.
            var items = await repository.GetPayoutTableItemsByTypes(new[] { PayoutStructureType.CashByPlace });
            Assert.Contains(items.Value, item => item.Name == create.Name);
            Assert.Empty((await repository.GetPayoutTableItemsByTypes(new[] { PayoutStructureType.Windfall })).Value.Where(item => item.Name == create.Name));

            // A table a tournament setting uses can no longer be changed.
            var setting = new BLTournamentSetting(TourneyTypes.Regular, server) { Name = "Uses " + create.Name };
            setting.SetPayoutTable(PayoutStructureType.CashByPlace, row.Guid.GetBase());
            Assert.True(await new TournamentSettingRepository(server).Save(setting));
            // After the setting is saved, UpdatePayoutTable on the table loaded earlier is refused
            // (IsLoaded false), and the list row now reports Editable false.
            Assert.False((await repository.UpdatePayoutTable(stored)).IsLoaded);
            Assert.False((await repository.GetPayoutTableItemsByIds(new[] { row.Guid.GetBase() })).Value.Single().Editable);
        }

        [Fact]
        public async Task PayoutTableWithoutRowsOrNameIsNotSavedAndAnUnlicensedKindIsNotOffered()
        {
            // No features are granted, so no payout kind is licensed for this connection.
            var server = await Login();
            var viewModel = CreatePayoutTableViewModel(server);
            // Asking only for unlicensed Windfall throws InvalidOperationException, and asking for
            // Manual throws ArgumentOutOfRangeException; the two cases fail with different
            // exception types.
            Assert.Throws<InvalidOperationException>(() => viewModel.Create(new[] { PayoutStructureType.Windfall }));
            Assert.Throws<ArgumentOutOfRangeException>(() => viewModel.Create(new[] { PayoutStructureType.Manual }));

            // Windfall rows pay out all of their pool to the first three places.
            Assert.Throws<TorsatraException>(() => new WindfallPayoutTableRow(10m, 1m, 50m, 30m, 19m));
            // The default Windfall rows' probabilities sum to exactly 100.
            Assert.Equal(100m, BLWindfallPayoutTable.CreateDefaultItems().Sum(row => row.Probability));
        }

        [Fact]
        public async Task TournamentSettingIsStoredAndReadBackWithItsOptions()
        {
            var server = await Login();
            // Constants are cached per server connection, so they are read only after Login has
            // created the session.
            var constants = SessionDataCache.Instance[server].Constants;
            var setting = new BLTournamentSetting(TourneyTypes.SitAndGo, server)
            {
                Name = "Turbo " + Guid.NewGuid(),
                WalletId = new BLBaseGUID("wallet-usd"),
                PocketType = PocketType.Tm,
                BuyIn = 10m,
                Fee = 1m,
                KnockoutBounty = 5m,
                AllowCash = true,
                RebuyChips = 1500m,
                RebuyTimeOut = TimeSpan.FromSeconds(30),
                RemindParticipants = true,
                RemindParticipantsPeriod = TimeSpan.FromMinutes(15),
                PasswordType = constants.PasswordTypes.SingleForAll,
                Password = "123456"
            };
            // Multiple knockout at 70 percent is set through this call instead of the KnockoutType
            // and KnockoutPercent properties, which are then checked after the reload.
            setting.SetKnockoutPercent(constants.KnockoutType.Multiple, 70);
            var repository = new TournamentSettingRepository(server);

            Assert.True(await repository.Save(setting));
            // Get returns the setting as stored, so every assertion below checks a round trip
            // through the server, not the object built above.
            var read = (await repository.Get(setting.Guid)).Value;

            Assert.Equal(TourneyTypes.SitAndGo, read.TourneyType);
            Assert.Equal(PocketType.Tm, read.PocketType);
            // TotalCost is derived: BuyIn 10 + Fee 1 + KnockoutBounty 5 = 16.
            Assert.Equal(16m, read.TotalCost);
            // EnableRebuys was never set above, yet it reads back true once RebuyChips and
            // RebuyTimeOut are given.
            Assert.True(read.EnableRebuys);
            Assert.Equal(constants.KnockoutType.Multiple, read.KnockoutType);
            Assert.Equal(70, read.KnockoutPercent);
            Assert.Equal(TimeSpan.FromSeconds(30), read.RebuyTimeOut);
            Assert.Equal(TimeSpan.FromMinutes(15), read.RemindParticipantsPeriod);
            Assert.Equal("123456", read.Password);
            // DisableKnockout resets the type to None on the loaded copy only; nothing is saved
            // again.
            read.DisableKnockout();
            Assert.Equal(constants.KnockoutType.None, read.KnockoutType);
            // Verify returns messages rather than throwing; this setting was stored without a
            // payout table, so that message is listed.
            Assert.Contains("Payout table must be set", read.Verify());
        }

        [Fact]
        public async Task TournamentSettingOpensWithItsDefaultsIsSavedAndReopensForEditing()
        {
            var server = await Login(FeatureKeys.POKER_TOURNAMENTS);
            // A cash-by-place table must exist before the editor opens, because the new setting
            // preselects the first such table, as asserted below.
            var table = await new PokerPayoutTableRepository(server).CreatePayoutTable(
                new BLFloatPayoutTable("Setting table " + Guid.NewGuid(), BLFloatPayoutTable.GetDefaultColumns(), null));
            Assert.True(table.IsLoaded);
            // One logic object serves both the create and the edit view model, so both work on the
            // same server and tourney type.
            var logic = new TournamentSettingActionLogic(server, TourneyTypes.Regular);

            // A new regular tournament starts with cash buy-ins, 2000 chips and a
            // guaranteed prize, and the first cash-by-place table.
            var create = await logic.CreateViewModel(OperationType.Create, null, null);
            var general = create.TournamentSettingGeneralViewModel;
            Assert.Equal("Create tournament setting", create.Caption);
            Assert.True(general.BuyInViewModel.AllowCash);
            Assert.Equal(2000m, general.BuyInViewModel.ChipsPerPlayer);
            Assert.True(general.GuaranteedPrizeViewModel.OptionChecked);
            Assert.Equal(PayoutStructureType.CashByPlace, general.PrizeViewModel.PayoutTablesViewModel.SelectedItem.StructureType);

            // A zero total makes a freeroll; comp points are then off.
            general.BuyInViewModel.AllowCompPoints = true;
            general.BuyInViewModel.BuyInChangedCommand.Execute(null);
            Assert.True(general.BuyInViewModel.IsFreeroll);
            Assert.False(general.BuyInViewModel.AllowCompPoints);
            // The command recomputes TotalCost from the new values: 10 + 1 = 11. The total does
            // not change until the command runs.
            general.BuyInViewModel.BuyIn = 10m;
            general.BuyInViewModel.Fee = 1m;
            general.BuyInViewModel.BuyInChangedCommand.Execute(null);
            Assert.Equal(11m, general.BuyInViewModel.TotalCost);
            general.GuaranteedPrizeViewModel.GuaranteedPrize = 1000m;
            general.SingleKnockoutViewModel.OptionChecked = true;
            // A checked single knockout with 0 percent fails validation; 60 passes and is checked
            // again after reopening.
            general.SingleKnockoutViewModel.KnockoutPercent = 0;
            Assert.False(general.SingleKnockoutViewModel.Validate());
            general.SingleKnockoutViewModel.KnockoutPercent = 60;
            NameAndGame(create, "Regular " + Guid.NewGuid());

            // Re-entry lets a player enter again (no single entry); an add-on turns rebuys on.
            var buyIn = general.BuyInViewModel;
            // All three options start unchecked for a new regular tournament.
            Assert.False(buyIn.LateRegistrationViewModel.OptionChecked || buyIn.AddonViewModel.OptionChecked || buyIn.ReEntryViewModel.OptionChecked);
            buyIn.ReEntryViewModel.OptionChecked = true;
            buyIn.AddonViewModel.OptionChecked = true;
            // Setting OptionChecked alone is not enough; the command, run as the check box would,
            // is what switches rebuys on.
            buyIn.AddonViewModel.CheckOptionCommand.Execute(null);
            Assert.True(general.RebuysViewModel.OptionChecked);
            general.RebuysViewModel.RebuyChips = 1500m;
            // The view model takes the rebuy timeout as a plain number, while BLTournamentSetting
            // holds it as a TimeSpan.
            general.RebuysViewModel.RebuyTimeOut = 30;
            buyIn.AddonViewModel.AddonChips = 3000m;

            // Same event-to-task bridge as the Save helper, but Saved reports only a bool.
            var saved = new TaskCompletionSource<bool>();
            create.Saved += ok => saved.TrySetResult(ok);
            create.SaveCommand.Execute(null);
            Assert.True(await saved.Task);

            // Editing: the stored setting reopens with what was saved.
            Assert.NotNull(create.Setting.Guid);
            var edit = await logic.CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
            Assert.Equal(10m, edit.TournamentSettingGeneralViewModel.BuyInViewModel.BuyIn);
            Assert.Equal(1m, edit.TournamentSettingGeneralViewModel.BuyInViewModel.Fee);
            Assert.Equal(1000m, edit.TournamentSettingGeneralViewModel.GuaranteedPrizeViewModel.GuaranteedPrize);
            Assert.True(edit.TournamentSettingGeneralViewModel.SingleKnockoutViewModel.OptionChecked);
            Assert.Equal(60, edit.TournamentSettingGeneralViewModel.SingleKnockoutViewModel.KnockoutPercent);
            Assert.StartsWith("Edit tournament setting", edit.Caption);
            // Read from create.Setting, the model the editor saved: add-on chips of 3000, and
            // SingleEntry false because re-entry was checked.
            Assert.Equal((3000m, false), (create.Setting.AddonChips, create.Setting.SingleEntry));
            Assert.True(edit.TournamentSettingGeneralViewModel.BuyInViewModel.ReEntryViewModel.OptionChecked);
        }

        [Fact]
        public async Task ATimeLimitedMultiEntrySitNGoWithAProportionalTableShootoutAndDealMakingOpensAgainAsSaved()
        {
            var server = await Login();
            // Uses the sit-and-go editor from PokerSettingsTests and its Check helper, so the
            // options are switched on the same way as in those tests.
            var create = await PokerSettingsTests.NewSitNGo(server, "Multi-entry " + Guid.NewGuid());
            var general = create.TournamentSettingGeneralViewModel;

            // Multi-entry refuses a cash-by-place table; time limited lets the proportional one be picked.
            PokerSettingsTests.Check(general.BuyInViewModel.MultiEntryViewModel);
            // Validation fails as long as the preselected table is still in place, even though
            // nothing else is wrong.
            Assert.False(create.Validate());
            // The proportional table stays unavailable until time limited is checked on the next
            // line.
            Assert.False(general.PrizeViewModel.PayoutTablesViewModel.TimeLimitedEnabled);
            PokerSettingsTests.Check(general.TimeLimitedViewModel);
            Assert.True(general.PrizeViewModel.PayoutTablesViewModel.TimeLimitedEnabled);
            // Selects the proportional table by its server key; it is read back as
            // CashProportionalToChips after reopening.
            general.PrizeViewModel.PayoutTablesViewModel.SelectedKey = new BLBaseGUID("payout-proportional");
            PokerSettingsTests.Check(general.ShootoutViewModel);
            PokerSettingsTests.Check(general.PrizeViewModel.DealMakingViewModel);
            // With these options checked, rebuys cannot be turned on at all.
            Assert.False(general.RebuysViewModel.OptionEnabled);
            // The save is awaited for at most ten seconds, so a save that never reports fails the
            // test instead of hanging it.
            Assert.True(await ReportsSession.Save(create, TimeSpan.FromSeconds(10)));

            // Opened again with each option and the table, and saved unchanged.
            var edit = await new TournamentSettingActionLogic(server, TourneyTypes.SitAndGo).CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
            general = edit.TournamentSettingGeneralViewModel;
            // All five flags are read from the reopened editor as one tuple, so losing any option
            // in the round trip fails.
            Assert.Equal((true, true, true, true, true), (general.BuyInViewModel.MultiEntryViewModel.OptionChecked, general.TimeLimitedViewModel.OptionChecked,
                general.ShootoutViewModel.OptionChecked, general.PrizeViewModel.DealMakingViewModel.OptionChecked, general.PrizeViewModel.PayoutTablesViewModel.TimeLimitedEnabled));
            Assert.Equal(PayoutStructureType.CashProportionalToChips, general.PrizeViewModel.PayoutTablesViewModel.SelectedItem.StructureType);
            // Saving the reopened editor without changes must succeed too, which proves the loaded
            // state passes validation.
            Assert.True(await ReportsSession.Save(edit, TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public async Task AStoredAddonWithoutRebuysOpensAsStoredAndIsSavedUnchanged()
        {
            var server = await Login();
            var create = await PokerSettingsTests.NewSitNGo(server, "Add-on alone " + Guid.NewGuid());
            var general = create.TournamentSettingGeneralViewModel;
            // Checking the add-on switches rebuys on by itself, as the next assertion shows.
            PokerSettingsTests.Check(general.BuyInViewModel.AddonViewModel);
            general.BuyInViewModel.AddonViewModel.AddonChips = 1500m;
            Assert.True(general.RebuysViewModel.OptionChecked);
            // Unchecking rebuys through its command leaves the add-on checked; that combination is
            // what gets stored.
            general.RebuysViewModel.OptionChecked = false;
            general.RebuysViewModel.CheckOptionCommand.Execute(null);
            Assert.True(await ReportsSession.Save(create, TimeSpan.FromSeconds(10)));

            var edit = await new TournamentSettingActionLogic(server, TourneyTypes.SitAndGo).CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
            general = edit.TournamentSettingGeneralViewModel;
            // The reopened editor keeps the add-on checked with rebuys off, instead of switching
            // rebuys back on.
            Assert.Equal((true, false), (general.BuyInViewModel.AddonViewModel.OptionChecked, general.RebuysViewModel.OptionChecked));
            Assert.True(await ReportsSession.Save(edit, TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public async Task ABountyJackpotIsPickedFromTheServersListAndKeptWithTheSetting()
        {
            // BOUNTY_JACKPOT must be granted for the bounty view model to list a jackpot at all.
            var server = await Login(FeatureKeys.POKER_TOURNAMENTS, FeatureKeys.BOUNTY_JACKPOT);
            await new PokerPayoutTableRepository(server).CreatePayoutTable(
                new BLFloatPayoutTable("Bounty table " + Guid.NewGuid(), BLFloatPayoutTable.GetDefaultColumns(), null));
            var logic = new TournamentSettingActionLogic(server, TourneyTypes.Regular);
            var create = await logic.CreateViewModel(OperationType.Create, null, null);
            var general = create.TournamentSettingGeneralViewModel;
            // Single means the server lists exactly one jackpot, and its display value is checked.
            Assert.Equal("Knockout bounty", Assert.Single(general.BountyViewModel.JackpotViewModel.Items).Value);

            general.BuyInViewModel.BuyIn = 10m;
            general.BuyInViewModel.BuyInChangedCommand.Execute(null);
            general.GuaranteedPrizeViewModel.GuaranteedPrize = 1000m;
            general.BountyViewModel.OptionChecked = true;
            // The jackpot is picked by key, and the same key is compared after reopening.
            general.BountyViewModel.JackpotViewModel.SelectedKey = new BLBaseGUID("jackpot-bounty-1");
            NameAndGame(create, "Bounty " + Guid.NewGuid());
            var saved = new TaskCompletionSource<bool>();
            create.Saved += ok => saved.TrySetResult(ok);
            create.SaveCommand.Execute(null);
            Assert.True(await saved.Task);

            var edit = await logic.CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
            Assert.True(edit.TournamentSettingGeneralViewModel.BountyViewModel.OptionChecked);
            Assert.Equal("jackpot-bounty-1", edit.TournamentSettingGeneralViewModel.BountyViewModel.JackpotViewModel.SelectedKey.Value);
        }

        [Fact]
        public async Task ScheduleRoundTripsThroughItsTransportAndDescribesItsPeriod()
        {
            var server = await Login();
            // Start times are given out of order, 20:00 before 18:00, and March and May are left
            // out of the months.
            var monthly = new BLMonthlySchedule(server)
            {
                TimeZone = DateTimeZoneProviders.Tzdb["Etc/UTC"],
                StartDate = new LocalDate(2027, 1, 1),
                StartTimes = new List<LocalTime> { new LocalTime(20, 0), new LocalTime(18, 0) },
                DayOfMonth = 3,
                TypeDayOfMonth = TypeDayOfMonth.First,
                MonthOfYear = new[] { 1, 2, 3, 4, 6 },
                MaxStarts = 5
            };

            // CreateTransport and GetSchedule together make a full round trip; the cast holds
            // because a monthly transport comes back as a monthly schedule.
            var copy = (BLMonthlySchedule)ScheduleTransportConverter.GetSchedule(monthly.CreateTransport(), server);

            Assert.Equal(5, copy.MaxStarts);
            // No FinishDate was set, and none appears after the round trip.
            Assert.Null(copy.FinishDate);
            // ToString sorts the times (18:00 before 20:00), writes day 3 as "3rd", and merges
            // months 1 to 4 into one span, keeping 6 apart.
            Assert.Equal("18:00, 20:00 UTC every 3rd of Jan–Apr, Jun", copy.ToString());
            // Switching to a weekday: DayOfMonth 0 with type Last and weekday 5, which the text
            // below shows as Friday.
            copy.DayOfMonth = 0;
            copy.TypeDayOfMonth = TypeDayOfMonth.Last;
            copy.WeekdayOfMonth = 5;
            var lastFriday = (BLMonthlySchedule)ScheduleTransportConverter.GetSchedule(copy.CreateTransport(), server);
            Assert.Equal(TypeDayOfMonth.Last, lastFriday.TypeDayOfMonth);
            Assert.EndsWith("every last Friday of Jan–Apr, Jun", lastFriday.ToString());
            // Only the formats the schedule knows are accepted; "X" throws FormatException.
            Assert.Throws<FormatException>(() => lastFriday.ToString("X", null));
            // A null transport gives a null schedule rather than throwing.
            Assert.Null(ScheduleTransportConverter.GetSchedule(null, server));
        }

        [Fact]
        public async Task ScheduleNextStartAndTimelineComeFromTheServerWithinTheScheduleLimits()
        {
            var server = await Login();
            // London is on UTC in early March, so 18:30 local is 18:30 UTC. Every 2 days from
            // March 1 with at most 3 starts gives March 1, 3 and 5.
            var daily = new BLDailySchedule(server)
            {
                TimeZone = DateTimeZoneProviders.Tzdb["Europe/London"],
                StartDate = new LocalDate(2027, 3, 1),
                StartTimes = new List<LocalTime> { new LocalTime(18, 30) },
                EveryDay = 2,
                MaxStarts = 3
            };
            var repository = new ScheduleTimelineRepository(server);

            // The nearest start after a moment.
            var next = await repository.GetNextStart(Instant.FromUtc(2027, 3, 2, 0, 0), daily);
            Assert.Equal(Instant.FromUtc(2027, 3, 3, 18, 30), next.Objects.Single().Instant);

            // The timeline ends with the maximum of starts.
            var timeline = (await repository.Get(new DateTime(2027, 1, 1), daily, 500)).Objects.Single();
            Assert.Equal(new[] { Instant.FromUtc(2027, 3, 1, 18, 30), Instant.FromUtc(2027, 3, 3, 18, 30), Instant.FromUtc(2027, 3, 5, 18, 30) }, timeline.Rows);
            Assert.Equal(3, timeline.StartsCount);
            Assert.Equal(Instant.FromUtc(2027, 3, 5, 18, 30), timeline.LastStartDate);

            // In the schedule tab, the nearest start is shown from now on.
            var future = new BLDailySchedule(server)
            {
                TimeZone = DateTimeZoneProviders.Tzdb["Etc/UTC"],
                StartDate = new LocalDate(2099, 1, 1),
                StartTimes = new List<LocalTime> { new LocalTime(9, 15) },
                EveryDay = 1
            };
            var messenger = new DevExpress.Mvvm.Messenger();
            // The nearest start is loaded asynchronously after construction; the loop polls every
            // 50 ms up to 100 times, about five seconds, before asserting.
            var startViewModel = new PeriodicalStartDateTimeViewModel(
                messenger, new DisableScheduleViewModel(messenger), future, repository);
            for (var wait = 0; startViewModel.Nearest == null && wait < 100; wait++)
            {
                await Task.Delay(50);
            }

            // Shown as day, short month, year and 24-hour time, in the schedule's time zone.
            Assert.Equal("Nearest 01 Jan 2099, 09:15", startViewModel.Nearest);

            // Active and completed tournaments come back in separate lists for the one setting.
            var tournaments = await repository.GetActiveAndCompletedTournaments(new BLBaseGUID("setting-sunday"), 5);
            Assert.Equal("Sunday Million", tournaments.Value.Active.Single().Caption);
            Assert.Equal("Sunday Warm-up", tournaments.Value.Completed.Single().Caption);
        }

        [Fact]
        public async Task TournamentSearchFindsRunningTournamentsByNameAndById()
        {
            var server = await Login();
            var service = new FindTournamentServiceFactory(server).Create();

            // Lower-case "sunday" finds the tournament named with a capital, so matching ignores
            // case.
            var found = await service.Find("sunday");
            var sunday = found.Items.Single();
            Assert.Equal("Sunday Million", sunday.Tournament.Name);
            Assert.Equal(10000m, sunday.Tournament.StartingStack);
            Assert.Equal(TournamentStatus.Registering, sunday.Tournament.Status);
            // The warm-up tournament is listed as completed above, and the search finds nothing
            // for it.
            Assert.Empty((await service.Find("warm-up")).Items);

            var byIds = await new FoundTournamentsService(server).GetFoundTournaments(new[] { new BLBaseGUID("tournament-turbo-sng") });
            Assert.Equal(TourneyTypes.SitAndGo, byIds.Value.Single().TourneyType);
            // An empty id list throws TorsatraException instead of returning an empty result.
            await Assert.ThrowsAsync<TorsatraException>(() => new FoundTournamentsService(server).GetFoundTournaments(new BLBaseGUID[0]));
        }

        [Fact]
        public async Task AGeneratedPasswordIsKeptWithTheSettingAndAnUncheckedOneNeedsNone()
        {
            var server = await Login(FeatureKeys.POKER_TOURNAMENTS);
            // A payout table must exist so the new setting has one preselected and can be saved.
            await new PokerPayoutTableRepository(server).CreatePayoutTable(
                new BLFloatPayoutTable("Password table " + Guid.NewGuid(), BLFloatPayoutTable.GetDefaultColumns(), null));
            var logic = new TournamentSettingActionLogic(server, TourneyTypes.Regular);
            var create = await logic.CreateViewModel(OperationType.Create, null, null);
            NameAndGame(create, "Private " + Guid.NewGuid());
            create.TournamentSettingGeneralViewModel.BuyInViewModel.BuyIn = 10m;
            create.TournamentSettingGeneralViewModel.BuyInViewModel.BuyInChangedCommand.Execute(null);
            create.TournamentSettingGeneralViewModel.GuaranteedPrizeViewModel.GuaranteedPrize = 1000m;

            // Checked (as its check box does), one password for all starts must be given: six digits
            // are generated.
            var password = create.TournamentSettingGeneralViewModel.PasswordViewModel;
            password.OptionChecked = true;
            // The command is run after setting OptionChecked, as the check box does, so the
            // password fields become active.
            password.PasswordVisibilityChangedCommand.Execute(null);
            // A password of only a space does not count as given, so validation fails.
            password.PasswordModel.Password = " ";
            Assert.False(create.Validate());
            // The generated value must be six digits, and the same value is expected in storage
            // and after reopening.
            password.PasswordModel.GeneratePasswordCommand.Execute(null);
            var generated = password.PasswordModel.Password;
            Assert.Matches("^[0-9]{6}$", generated);
            Assert.True(await ReportsSession.Save(create, TimeSpan.FromSeconds(10)));
            var constants = SessionDataCache.Instance[server].Constants;
            var stored = (await new TournamentSettingRepository(server).Get(create.Setting.Guid)).Value;
            // The stored setting uses one password for all starts, with the generated value.
            Assert.Equal((constants.PasswordTypes.SingleForAll, generated), (stored.PasswordType, stored.Password));

            // Reopened with it; unchecked, the setting is saved without a password.
            var edit = await logic.CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
            password = edit.TournamentSettingGeneralViewModel.PasswordViewModel;
            // The reopened editor shows the option checked, in single-password mode, with the
            // stored value.
            Assert.True(password.OptionChecked && password.IsSinglePassword);
            Assert.Equal(generated, password.PasswordModel.Password);
            // Unchecking goes through the same command, and clearing the field leaves nothing to
            // validate.
            password.OptionChecked = false;
            password.PasswordVisibilityChangedCommand.Execute(null);
            password.PasswordModel.Password = "";
            Assert.True(await ReportsSession.Save(edit, TimeSpan.FromSeconds(10)));
            stored = (await new TournamentSettingRepository(server).Get(create.Setting.Guid)).Value;
            // After this save the server stores NoPassword with a null password, not an empty
            // string.
            Assert.Equal((constants.PasswordTypes.NoPassword, null), (stored.PasswordType, stored.Password));
        }
    }
}
