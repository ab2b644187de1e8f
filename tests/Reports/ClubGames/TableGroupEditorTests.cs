/*
 * Exercises the poker table group editor from end to end: PokerTableGroupActionLogic builds the
 * view model, a test fills it as the window would, Save runs the save command, and
 * PokerTableGroupRepository reads back what the server stored. TableGroupSession gives these tests
 * a GameServer channel of their own but relies on ClubGamesSession for the one-time area
 * registration. Editor takes a fill step that puts the view model into create, edit, view or clone
 * mode before returning it. Save turns both success and failure into one awaitable result, where
 * null means the save did not go through, and the validation checks depend on that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Stubs.Server;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    /// <summary>
    /// A login (as the poker settings admin) to a server stand-in of the table group tests' own, so
    /// the table groups they create stay out of the other lists' tests.
    /// </summary>
    internal static class TableGroupSession
    {
        public const string Url = "http://tablegroups.test/";

        /// <summary>
        /// Only sets the channel; registration is left to ClubGamesSession, so the area is
        /// registered once for both sessions.
        /// </summary>
        static TableGroupSession()
        {
            ServerManager.Instance.SetChannel(Url, new GameServer());
        }

        public static Task<ServerConnect> Login()
        {
            // The area is registered once, by ClubGamesSession.
            ClubGamesSession.Node("Poker settings");
            // The discarded Node call above runs ClubGamesSession's static constructor before the
            // login, and it throws if the Poker settings node is missing.
            return ReportsSession.LoginAt(Url, "pokeradmin");
        }
    }

    /// <summary>
    /// The table group editor: its view model as the action logic makes
    /// it, filled as the window's fields are, saved through the repository to the stand-in.
    /// </summary>
    public class TableGroupEditorTests
    {
        /// <summary>
        /// fill is awaited before the view model is returned, so callers receive it already loaded
        /// in the chosen mode.
        /// </summary>
        internal static async Task<PokerTableGroupViewModel> Editor(IServer server, Func<PokerTableGroupViewModel, Task> fill)
        {
            var viewModel = new PokerTableGroupActionLogic(server).CreateViewModel();
            await fill(viewModel);
            return viewModel;
        }

        /// <summary>
        /// Saves as the window's Save button does and waits for the server's answer.
        /// </summary>
        internal static Task<AsyncCallEventArgs> Save(PokerTableGroupViewModel viewModel)
        {
            // The task can finish in three ways: TableGroupSaved gives the server's result, Saved
            // with false gives null, and the 5 second delay also ends in null; TrySetResult lets
            // the first of these win without the others throwing.
            var saved = new TaskCompletionSource<AsyncCallEventArgs>();
            viewModel.TableGroupSaved += result => saved.TrySetResult(result);
            // Only a false value is handled here; a successful save is left to TableGroupSaved,
            // which carries the result.
            viewModel.Saved += ok =>
            {
                if (!ok)
                {
                    saved.TrySetResult(null);
                }
            };
            viewModel.SaveCommand.Execute(null);
            // After WhenAny, the continuation reads the result only if the source has completed,
            // so a save that is refused or never answered yields null instead of a hung test.
            return Task.WhenAny(saved.Task, Task.Delay(5000)).ContinueWith(_ => saved.Task.IsCompleted ? saved.Task.Result : null);
        }

        /// <summary>
        /// A new Hold'em table group named as given with 1/2 stakes and a 40-200 buy-in.
        /// </summary>
        internal static async Task<PokerBoostPoolsReport> CreateHoldem(IServer server, string name)
        {
            // Create(false) makes an ordinary table group; the boost pool test passes true.
            var viewModel = await Editor(server, editor => editor.Create(false));
            viewModel.SelectedGame = viewModel.Games.Single(game => game.Name == "TexasHoldemNL");
            viewModel.General.Names.Contents.First().Text = name;
            // Only the low stake is set, and the high stake follows it: 1 gives 2, as the open
            // test reads back.
            viewModel.PokerGameParameters.LowStakes = 1;
            viewModel.PokerGameParameters.LowBuyIn = 40;
            viewModel.PokerGameParameters.HighBuyIn = 200;
            var result = await Save(viewModel);
            // A null from Save makes ChangedObjects throw here, so a refused save ends the calling
            // test at once.
            return result.ChangedObjects.Cast<PokerBoostPoolsReport>().Single();
        }

        [Fact]
        public async Task CreatedTableGroupIsSavedWithItsGameRakeAndRestrictions()
        {
            var server = await TableGroupSession.Login();
            var node = ClubGamesSession.Node("Poker settings", "Poker tables");
            Assert.Contains(node.TreeActions, action => action is CreatePokerTableGroupAction);
            Assert.Contains(node.TreeActions, action => action is CreatePokerBoostPoolAction);

            var viewModel = await Editor(server, editor => editor.Create(false));
            // Defaults: the first game, the Poker speed, one open table; the default language first.
            Assert.Equal("en", viewModel.General.Names.Contents.First().Language.Code.Code);
            Assert.Equal(15m, viewModel.PokerGameParameters.PokerChineseTableGameSpeedViewModel.ActionTimeOutInSeconds);
            // The take-seat rules are those of the tables' access area; the empty choice comes first.
            Assert.Equal(new[] { "", "Table regulars" }, viewModel.Restrictions.TakeSeatViewModel.Items.Select(item => item.Value));
            Assert.Contains(viewModel.RakeStructure.Items, item => item.Value == "Standard rake");

            viewModel.SelectedGame = viewModel.Games.Single(game => game.Name == "TexasHoldemNL");
            var name = "Table " + Guid.NewGuid().ToString("N");
            viewModel.General.Names.Contents.First().Text = name;
            // The high stake follows the low one; the buy-in may not be under the low stake.
            viewModel.PokerGameParameters.LowStakes = 2;
            Assert.Equal(4m, viewModel.PokerGameParameters.HighStake);
            // A buy-in of 1 is under the low stake of 2, so Save returns null and the game
            // parameters report errors; 80 to 400 then passes.
            viewModel.PokerGameParameters.LowBuyIn = 1;
            Assert.Null(await Save(viewModel));
            Assert.True(viewModel.PokerGameParameters.HasErrors);
            viewModel.PokerGameParameters.LowBuyIn = 80;
            viewModel.PokerGameParameters.HighBuyIn = 400;
            viewModel.Seats = 6;
            viewModel.RakeStructure.SelectedKey = viewModel.RakeStructure.Items.Single(item => item.Value == "Standard rake").Key;
            viewModel.Restrictions.TakeSeatViewModel.SelectedKey = new BLBaseGUID("rule-tables");
            // HideTable is stored as true because a take-seat rule is chosen; the last test shows
            // it saved as false when no rule is chosen.
            viewModel.Restrictions.HideTable = true;
            viewModel.Straddle.OptionChecked = true;

            var result = await Save(viewModel);
            var row = result.ChangedObjects.Cast<PokerTableReport>().Single();
            // The row shows the stakes as low/high and the wallet by name, and Active is false
            // because a newly created group starts inactive.
            Assert.Equal((name, "2/4", "US Dollar", 6, false), (row.Name, row.Stakes, row.Wallet, row.Seats, row.Active));

            var stored = (await new PokerTableGroupRepository(server).GetTableGroup(row.Guid)).Value;
            Assert.Equal(name, stored.Names[new LanguageCode("en")]);
            // The lower buy-in bound is read through From.Value while To is compared as a nullable
            // decimal, hence the cast on 400.
            Assert.Equal((80m, (decimal?)400m), (stored.BuyIn.From.Value, stored.BuyIn.To));
            // Choosing the list item by its caption stores the structure's id, not its name.
            Assert.Equal(new BLBaseGUID("rake-structure-standard"), stored.RakeStructureId);
            Assert.Equal((new BLBaseGUID("rule-tables"), true), (stored.AccessRuleId, stored.HideTable));
            // The 15 second default speed seen at creation is saved as the action timeout.
            Assert.Equal(TimeSpan.FromSeconds(15), stored.ActionTimeout);
            Assert.Equal(new[] { PokerTableAttribute.Straddle }, stored.PokerTableAttributes);

            var explorer = await ReportsSession.Open(server, node);
            Assert.Contains(explorer.Rows.Cast<PokerTableReport>(), listed => listed.Name == name);
        }

        [Fact]
        public async Task BoostPoolTakesEntriesPerPlayerAndIsNoTable()
        {
            var server = await TableGroupSession.Login();
            // true creates a boost pool instead of a table group.
            var viewModel = await Editor(server, editor => editor.Create(true));
            // Boost pools choose 1 to 10 entries per player (4 by default) and offer no straddles.
            Assert.Equal(Enumerable.Range(1, 10), viewModel.PokerGameParameters.MaxEntryList);
            Assert.Equal(4, viewModel.PokerGameParameters.SelectedMaxEntry);
            Assert.False(viewModel.Straddle.OptionVisible);

            viewModel.SelectedGame = viewModel.Games.Single(game => game.Name == "TexasHoldemNL");
            viewModel.General.Names.Contents.First().Text = "Boost " + Guid.NewGuid().ToString("N");
            viewModel.PokerGameParameters.LowStakes = 1;
            viewModel.PokerGameParameters.LowBuyIn = 40;
            viewModel.PokerGameParameters.HighBuyIn = 100;
            // SelectedMaxEntry, chosen from the 1 to 10 list, is stored as MaxEntryPerPlayer,
            // while MaxEntries is stored separately as 100.
            viewModel.PokerGameParameters.SelectedMaxEntry = 6;
            viewModel.MaxEntries = 100;
            var row = (await Save(viewModel)).ChangedObjects.Cast<PokerBoostPoolsReport>().Single();
            Assert.True(row.BoostPoker);

            var stored = (await new PokerTableGroupRepository(server).GetTableGroup(row.Guid)).Value;
            Assert.Equal((6, 100), (stored.MaxEntryPerPlayer, stored.MaxEntries));
            Assert.Contains(PokerTableAttribute.Boost, stored.PokerTableAttributes);
            var explorer = await ReportsSession.Open(server, ClubGamesSession.Node("Poker settings", "Poker tables"));
            // A boost pool is saved as a table group with the Boost attribute but is kept out of
            // the Poker tables list.
            Assert.DoesNotContain(explorer.Rows.Cast<PokerTableReport>(), listed => listed.Guid.Equals(row.Guid));
        }

        [Fact]
        public async Task OpenEditsAnInactiveTableGroupAndViewsAnActiveOne()
        {
            var server = await TableGroupSession.Login();
            // A group fresh from CreateHoldem is inactive, which is what makes opening it choose
            // edit mode below.
            var created = await CreateHoldem(server, "To open " + Guid.NewGuid().ToString("N"));
            var explorer = await ReportsSession.Open(server, ClubGamesSession.Node("Poker settings", "Poker tables"));
            Assert.IsType<OpenPokerAction>(ClubGamesSession.Node("Poker settings", "Poker tables").DefaultAction);
            explorer.SetSelectedObjects(new[] { explorer.Rows.Cast<PokerTableReport>().Single(row => row.Guid.Equals(created.Guid)) });
            // The state is compared with Enabled here, whereas the other actions in these tests
            // are compared with Normal.
            Assert.Equal(ActionState.Enabled, ActionManager.Instance.GetAction(typeof(OpenPokerTableGroupAction)).CheckActionState(new ActionArgs(explorer, false)));

            var edit = await Editor(server, editor => editor.Edit(created.Guid));
            Assert.Equal(OperationType.Edit, edit.OperationType);
            // Stakes of 1 and 2 and a buy-in of 40 come from CreateHoldem, with the 2 derived from
            // the low stake.
            Assert.Equal((1m, 2m, 40m), (edit.PokerGameParameters.LowStakes, edit.PokerGameParameters.HighStake, edit.PokerGameParameters.LowBuyIn));
            edit.Seats = 8;
            // 30 is under the minimum of 40, so Save returns null; 300 saves, and the stored group
            // then has 8 seats and an upper buy-in of 300.
            edit.PokerGameParameters.HighBuyIn = 30;
            // The maximum buy-in may not be under the minimum.
            Assert.Null(await Save(edit));
            edit.PokerGameParameters.HighBuyIn = 300;
            Assert.NotNull(await Save(edit));
            var stored = (await new PokerTableGroupRepository(server).GetTableGroup(created.Guid)).Value;
            Assert.Equal((8, (decimal?)300m), (stored.Seats, stored.BuyIn.To));

            // poker-table-group-holdem is a group the server already holds; in view mode every
            // part is read-only and saving is off.
            var view = await Editor(server, editor => editor.View(new BLBaseGUID("poker-table-group-holdem")));
            Assert.True(view.IsReadOnly && view.General.IsReadOnly && view.Restrictions.TakeSeatViewModel.IsReadOnly);
            Assert.False(view.SaveEnabled);
            Assert.Equal("Hold'em 1/2", view.General.Names.Contents.First().Text);
        }

        [Fact]
        public async Task OpenTableSettingsEditsAnInactiveGroupViewsAnActiveOneAndSkipsPrivateTables()
        {
            var server = await TableGroupSession.Login();
            var created = await CreateHoldem(server, "To route " + Guid.NewGuid().ToString("N"));
            var explorer = await ReportsSession.Open(server, ClubGamesSession.Node("Poker settings", "Poker tables"));
            var open = ActionManager.Instance.GetAction(typeof(OpenPokerTableGroupAction));

            // The editor opens in its window, which Mono cannot load: the call fails in the mode chosen.
            string Opened(BLBase row)
            {
                // Opened selects one row, calls the Open action and expects a failure; the stack
                // trace shows whether PokerTableGroupActionLogic.Edit or View was running, and
                // Single throws if neither or both appear.
                explorer.SetSelectedObjects(new[] { row });
                var error = Record.Exception(() => open.Call(new ActionArgs(explorer, false)));
                // The exception text is the assertion message, so an unexpected error is printed
                // in full; a null error also fails here, before StackTrace is read.
                Assert.True(error is System.IO.FileNotFoundException || error is TypeLoadException, error?.ToString());
                return new[] { "Edit", "View" }.Single(mode => error.StackTrace.Contains("PokerTableGroupActionLogic." + mode));
            }

            Assert.Equal("Edit", Opened(explorer.Rows.Cast<PokerTableReport>().Single(row => row.Guid.Equals(created.Guid))));
            // Single requires exactly one active row in the list, and that row must open in view
            // mode.
            Assert.Equal("View", Opened(explorer.Rows.Cast<PokerTableReport>().Single(row => row.Active)));

            // From the poker table history, a private table's settings don't open.
            var history = ClubGamesSession.Node("Poker history", "Poker table history");
            Assert.Contains(history.RowActions, action => action is OpenPokerTableGroupAction);
            explorer = await ReportsSession.Open(server, history);
            ((PokerTableHistoryForServerReportFilter)explorer.CurrentFilter).DatePeriod = new BLDateTimeRange(null, null);
            // The unbounded date period is set before reloading, so the history rows are not
            // limited by date.
            await explorer.LoadReport();
            explorer.SetSelectedObjects(new[] { explorer.Rows.Cast<PokerTableGroupHistoryReport>().First(row => row.PrivateTable) });
            // NotEqual accepts any state other than Enabled for a private table's row.
            Assert.NotEqual(ActionState.Enabled, open.CheckActionState(new ActionArgs(explorer, false)));
            // The row of a table that is not private still opens its group's settings, in view
            // mode for Hold'em 1/2 #1.
            Assert.Equal("View", Opened(explorer.Rows.Cast<PokerTableGroupHistoryReport>().Single(row => row.Name == "Hold'em 1/2 #1")));
        }

        [Fact]
        public async Task CloneIsANewInactiveTableGroupWithTheSameSettings()
        {
            var server = await TableGroupSession.Login();
            var node = ClubGamesSession.Node("Poker settings", "Poker tables");
            Assert.Contains(node.RowActions, action => action is ClonePokerTableGroupAction);

            // With the tags feature the general tab offers the tags in use and keeps the setting's.
            FeatureManager.Instance.AddFeature(FeatureKeys.TAGS, new BLFeatureConfigItem("TAGS", null), server);
            var original = (await new PokerTableGroupRepository(server).GetTableGroup(new BLBaseGUID("poker-table-group-holdem"))).Value;
            // The original's Straddle attribute is checked first, so the checked option on the
            // clone can be traced back to it.
            Assert.Equal(new[] { PokerTableAttribute.Straddle }, original.PokerTableAttributes);
            var clone = await Editor(server, editor => editor.Clone(new BLBaseGUID("poker-table-group-holdem")));
            // A clone is a create operation, so saving it adds a new group with a new Guid.
            Assert.Equal(OperationType.Create, clone.OperationType);
            Assert.True(clone.Straddle.OptionChecked);
            Assert.Equal(new[] { "Featured" }, clone.General.TokenViewModel.SelectedTags);
            // SelectedTags keeps the setting's own spelling, while Tags, the tags in use, holds
            // the name in lower case.
            Assert.Contains("featured", clone.General.TokenViewModel.Tags);
            clone.General.Names.Contents.First().Text = "Clone " + Guid.NewGuid().ToString("N");
            var row = (await Save(clone)).ChangedObjects.Cast<PokerTableReport>().Single();
            // The clone starts inactive even though it copies the settings of an existing group.
            Assert.False(row.Active);
            // row.Guid is wrapped in BLBaseGUID so that both sides of the comparison are ids of
            // one type.
            Assert.NotEqual(new BLBaseGUID("poker-table-group-holdem"), new BLBaseGUID(row.Guid));
            var stored = (await new PokerTableGroupRepository(server).GetTableGroup(row.Guid)).Value;
            Assert.Equal("TexasHoldemNL", stored.GameName);
            Assert.Equal(new[] { "Featured" }, stored.Tags);
        }

        [Fact]
        public async Task ChinesePokerParametersCheckThePointScoreAgainstTheCap()
        {
            var server = await TableGroupSession.Login();
            var viewModel = await Editor(server, editor => editor.Create(false));
            viewModel.SelectedGame = viewModel.Games.Single(game => game.Name == "ChinesePoker");
            // Choosing ChinesePoker replaces GameParameters with the Chinese poker type; IsType
            // fails if that does not happen.
            var chinese = Assert.IsType<PokerChineseTableGroupGameParametersViewModel>(viewModel.GameParameters);
            // Without a fantasy there is no fantasy timeout; Russian royalties where there is a choice.
            Assert.True(chinese.Scoring16Checked);
            Assert.False(chinese.PokerChineseTableGameSpeedViewModel.IsEnabledFantasyTimeout);
            Assert.Equal(new BLBaseGUID("ofc-royalty-russian"), chinese.SelectedRoyaltyType);

            // A point score of 3 with a cap of 10 fails, because 10 is not a multiple of 3; a cap
            // of 30, ten times 3, clears the error.
            chinese.PointScore = 3;
            viewModel.Cap.OptionChecked = true;
            viewModel.Cap.Cap = 10;
            Assert.Contains("Cap must be a multiple of Point score", chinese.GetErrors(nameof(chinese.PointScore)).Cast<object>().Select(error => error.ToString()));
            viewModel.Cap.Cap = 30;
            Assert.False(chinese.HasErrors);

            viewModel.General.Names.Contents.First().Text = "OFC " + Guid.NewGuid().ToString("N");
            viewModel.Seats = 3;
            var row = (await Save(viewModel)).ChangedObjects.Cast<PokerTableReport>().Single();
            var stored = (await new PokerTableGroupRepository(server).GetTableGroup(row.Guid)).Value;
            // The stored scoring type is the id of the default 16 scoring, and the fantasy timeout
            // is zero because fantasy is not enabled.
            Assert.Equal((3m, 30m, new BLBaseGUID("ofc-scoring-16")), (stored.PointScore, stored.Cap, stored.ScoringType));
            Assert.Equal(TimeSpan.FromSeconds(60), stored.FirstStreetTimeout);
            Assert.Equal(TimeSpan.Zero, stored.FantasyTimeout);
        }

        [Fact]
        public async Task GameParametersFollowTheGameAndTheirRules()
        {
            var server = await TableGroupSession.Login();
            var viewModel = await Editor(server, editor => editor.Create(false));
            var game = viewModel.PokerGameParameters;
            viewModel.SelectedGame = viewModel.Games.Single(item => item.Name == "OmahaPL");
            // Seats within the game's, stakes in order; a button blind needs only a high stake.
            viewModel.Seats = 10;
            Assert.False(viewModel.Validate());
            Assert.NotEmpty(viewModel.GetErrors(nameof(viewModel.Seats)).Cast<object>());
            game.HighStake = 10;
            // A low stake of 20 over a high stake of 10 puts the error on HighStake.
            game.LowStakes = 20;
            Assert.NotEmpty(game.GetErrors(nameof(game.HighStake)).Cast<object>());
            Assert.False(game.IsLimitedGame);

            // Teen Patti maximums: 0 or at least 2 (chaal) and 20 (pot) times the boot amount.
            game.TeenPattiSettingMaximum.MaxChaal = 1.5m;
            // A chaal maximum of 1.5 is under 2 and fails, while a pot maximum of exactly 20
            // passes, so the bound itself is allowed.
            game.TeenPattiSettingMaximum.MaxPot = 20;
            Assert.NotEmpty(game.TeenPattiSettingMaximum.GetErrors(nameof(game.TeenPattiSettingMaximum.MaxChaal)).Cast<object>());
            Assert.Empty(game.TeenPattiSettingMaximum.GetErrors(nameof(game.TeenPattiSettingMaximum.MaxPot)).Cast<object>());

            // Bomb pots: minimum not over the maximum.
            viewModel.BombPot.MaxBPAnte = 5;
            // With a minimum ante of 6 over a maximum of 5 the settings are invalid, and
            // GetBombPotSettings returns null instead of settings.
            viewModel.BombPot.MinBPAnte = 6;
            Assert.NotEmpty(viewModel.BombPot.GetErrors(nameof(viewModel.BombPot.MinBPAnte)).Cast<object>());
            Assert.Null(viewModel.BombPot.GetBombPotSettings());

            // Without a take-seat rule no table is hidden; the first chat accessibility applies.
            var setting = new PokerTableGroupSetting(new Dictionary<LanguageCode, string>());
            viewModel.Restrictions.HideTable = true;
            viewModel.Restrictions.Save(setting);
            // No take-seat rule is selected in this fresh editor, so HideTable true is not carried
            // into the setting.
            Assert.False(setting.HideTable);
            Assert.Equal(viewModel.Restrictions.ChatAccessibilityList.First().Key, setting.ChatAccessibility);
        }
    }
}
