/*
 * Exercises the Poker history reports of the Server Explorer against a logged-in PokerSession: the
 * windfall tables list, the tournament players list and the player summary. Two private helpers
 * open a report node, let the test change its CurrentFilter and only then call LoadReport, so each
 * filter case runs on a freshly opened explorer. Row actions (chat message, tournament money
 * adjustment, prize distribution) come from ActionManager and are judged by CheckActionState after
 * SetSelectedObjects, because their state follows the current selection. The last test drives the
 * distribute-prizes view model, its payout previews and its repository from start to end.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common.GUI.EditTextDialog;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.CanceledPlayers.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TournamentState;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Cancel;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.SendChatMessage;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Windfall.TablesHistory;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.ReportsBase;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    /// <summary>
    /// The text dialog answered by the test: the message it holds, or null as a cancel.
    /// </summary>
    internal class AnsweredTextDialog : EditTextDialogService
    {
        /// <summary>
        /// Returned unchanged by every Show call, whatever caption, length limit or preset text is
        /// passed in; a null answer is how the test makes the dialog look cancelled.
        /// </summary>
        private readonly string answer;

        public AnsweredTextDialog(string answer)
        {
            this.answer = answer;
        }

        /// <summary>
        /// Ignores all three arguments, so the length limit is never applied to the answer and the
        /// padding in an answer reaches the caller as given.
        /// </summary>
        public override string Show(string caption, int maxLength, string text) => answer;
    }

    /// <summary>
    /// Each test logs in anew through PokerSession.Login and opens its reports from the Poker
    /// folder of the Server Explorer.
    /// </summary>
    public class HistoryTests
    {
        /// <summary>
        /// Opens the windfall tables report, fixes its period, lets the caller narrow the filter
        /// further and loads only after that, so every query combines the same period with the
        /// caller's conditions. The filter must be set before LoadReport, because the loaded rows
        /// follow the filter as it stands then.
        /// </summary>
        private static async Task<BLControllerBase> WindfallTables(IServer server, Action<BLPokerWindfallTableFilter> narrow)
        {
            var explorer = await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.WINDFALL_TABLES));
            // The cast expects this node's filter to be a BLPokerWindfallTableFilter; any other
            // filter type throws InvalidCastException here.
            var filter = (BLPokerWindfallTableFilter)explorer.CurrentFilter;
            // This fixed range is what brings both windfall tables, the open one included, into
            // the report; the default filter used at the start of the first test does not.
            filter.DatePeriod = new BLDateTimeRange(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
            narrow(filter);
            await explorer.LoadReport();
            return explorer;
        }

        [Fact]
        public async Task WindfallTablesAreListedByPeriodHandAndPlayer()
        {
            var server = await PokerSession.Login();
            // Opened without the helper, the report keeps its default filter, and no table whose
            // name starts with this prefix is listed under it.
            var explorer = await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.WINDFALL_TABLES));
            Assert.DoesNotContain(explorer.Rows, row => ((BLPokerWindfallTable)row).WindfallName.StartsWith("Windfall $"));

            // An empty narrowing leaves only the period: both tables come back, and they are
            // sorted by name here so the order the server returns them in does not matter.
            explorer = await WindfallTables(server, filter => { });
            Assert.Equal(new[] { "Windfall $1", "Windfall $5" }, explorer.Rows.Cast<BLPokerWindfallTable>().Select(row => row.WindfallName).OrderBy(name => name));
            var open = explorer.Rows.Cast<BLPokerWindfallTable>().Single(row => row.WindfallName == "Windfall $5");
            Assert.Equal(3, open.Hands);
            // The table still running has no finish date yet; Hands counts its three hands so far.
            Assert.Null(open.FinishDate);

            // A hand id keeps only the table on which that hand was played.
            explorer = await WindfallTables(server, filter => filter.Hand = "WF-1002");
            Assert.Equal("Windfall $1", ((BLPokerWindfallTable)Assert.Single(explorer.Rows)).WindfallName);
            // The same login with another short id matches no table, so both values take part in
            // the filter.
            explorer = await WindfallTables(server, filter => { filter.PlayerLogin = "tmgrinder"; filter.PlayerShortId = 5102; });
            Assert.Equal("Windfall $5", ((BLPokerWindfallTable)Assert.Single(explorer.Rows)).WindfallName);
            explorer = await WindfallTables(server, filter => { filter.PlayerLogin = "tmgrinder"; filter.PlayerShortId = 5201; });
            Assert.Empty(explorer.Rows);
        }

        [Fact]
        public async Task ChatMessageIsSentToTheSelectedWindfallTablesAndNotWhenCancelledOrRefused()
        {
            var server = await PokerSession.Login();
            var explorer = await WindfallTables(server, filter => { });
            var node = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.WINDFALL_TABLES);
            // Assert.Single proves the node lists this action type among its row actions;
            // ActionManager then hands out the action for that type.
            var action = ActionManager.Instance.GetAction(Assert.Single(node.RowActionTypes, type => type == typeof(SendChatMessageWindfallTableAction)));
            explorer.SetSelectedObjects(explorer.Rows);
            // With every row selected the action is Normal.
            Assert.Equal(ActionState.Normal, action.CheckActionState(new ActionArgs(explorer, false)));

            // The row Guids are cast to BLBaseGUID and passed as the tables to send to.
            var tables = explorer.Rows.Select(row => (BLBaseGUID)row.Guid).ToList();
            // Padded text still sends and Call returns true; a null answer (the cancel case) and
            // text of blanks only both make Call return false.
            Assert.True(await new SendChatMessageActionLogic(tables, server, new AnsweredTextDialog(" Final table break in 5 minutes ")).Call());
            Assert.False(await new SendChatMessageActionLogic(tables, server, new AnsweredTextDialog(null)).Call());
            Assert.False(await new SendChatMessageActionLogic(tables, server, new AnsweredTextDialog("   ")).Call());
        }

        /// <summary>
        /// Opens the tournament players report, applies the caller's filter changes, loads, and
        /// returns the rows ordered by Guid value, so tests can index them in a fixed order
        /// (rows[1] below is the banned player).
        /// </summary>
        private static async Task<BLTournamentPlayers[]> TournamentPlayers(IServer server, Action<BLTournamentPlayersFilter> narrow)
        {
            var explorer = await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.TOURNAMENT_PLAYERS));
            narrow((BLTournamentPlayersFilter)explorer.CurrentFilter);
            await explorer.LoadReport();
            return explorer.Rows.Cast<BLTournamentPlayers>().OrderBy(row => row.Guid.Value).ToArray();
        }

        [Fact]
        public async Task TournamentPlayersShowFraudMarksPlacesAndTheTournamentState()
        {
            var server = await PokerSession.Login();
            // Five rows under the default filter; one login can own several rows.
            var rows = await TournamentPlayers(server, filter => { });
            Assert.Equal(new[] { "windfaller", "pokerfan", "windfaller", "windfaller", "tmgrinder" }, rows.Select(row => row.PlayerLogin));

            var banned = rows[1];
            // NicknameValue shows the nickname followed by its fraud marks in brackets, and Place
            // shows a shared place as a range.
            Assert.Equal("PokerFan #2 [banned, CAPTCHA, 3rd-party soft]", banned.NicknameValue.ToString());
            Assert.Equal("2 - 3", banned.Place.ToString());
            Assert.True(banned.HasPlace && banned.HasCaptcha && banned.Login.Showlink);
            Assert.Equal("collusion", banned.BanInfo.Reason);
            Assert.Equal(TournamentPlayerStatus.Finished, banned.StatusType);
            Assert.Equal("Finished", banned.Status);
            Assert.True(banned.IsStarted && banned.IsSessionClosed);
            // BuyIn puts the cash buy-in and fee on one line and the ticket on the next, joined by
            // Environment.NewLine, so the expected text follows the platform's line ending.
            Assert.Equal("$10 + $1" + Environment.NewLine + "Ticket", banned.BuyIn);
            Assert.Equal("Windfaller [HUD]", rows[0].NicknameValue.ToString());
            // A row that has started but whose session is still open has no place yet.
            Assert.True(rows[2].IsStarted);
            Assert.False(rows[2].IsSessionClosed);
            Assert.Null(rows[2].Place);

            // Unregistered entries are hidden until their status is chosen; a zero place shows as not set.
            rows = await TournamentPlayers(server, filter => filter.Status.Select(filter.Status.Items.Keys));
            var unregistered = Assert.Single(rows, row => row.StatusType == TournamentPlayerStatus.Unregistered);
            Assert.False(unregistered.HasPlace);
            // Place is still an object for the unregistered row; its text is a tab followed by a
            // dash.
            Assert.Equal("\t-", unregistered.Place.ToString());
        }

        [Fact]
        public async Task TournamentPlayersFilterByFraudMarksAndTheTournamentsGiven()
        {
            var server = await PokerSession.Login();
            // WasBanned set to true keeps only the pokerfan row, and set to false keeps the other
            // four, so the two values split the five default rows between them.
            Assert.Equal("pokerfan", Assert.Single(await TournamentPlayers(server, filter => filter.WasBanned.Selected = true)).PlayerLogin);
            Assert.Equal(4, (await TournamentPlayers(server, filter => filter.WasBanned.Selected = false)).Length);
            // Hud set to true keeps one row; ThirdPartySoft, by contrast, is chosen by the soft's
            // id rather than by a flag.
            Assert.Equal("tournament-player-1", Assert.Single(await TournamentPlayers(server, filter => filter.Hud = true)).Guid.Value);
            Assert.Equal("pokerfan", Assert.Single(await TournamentPlayers(server,
                filter => filter.ThirdPartySoft.Select(new object[] { new BLBaseGUID("third-party-soft-hud") }))).PlayerLogin);
            // Selecting only the passed CAPTCHA result leaves out the pokerfan row.
            Assert.DoesNotContain(await TournamentPlayers(server, filter => filter.CaptchaResult.Select(new object[] { new BLBaseGUID("captcha-result-passed") })),
                row => row.PlayerLogin == "pokerfan");
            // Ids is set through the IGUIDListFilter interface and limits the report to the given
            // tournaments; one tournament id here yields one player row.
            Assert.Equal("tournament-player-4", Assert.Single(await TournamentPlayers(server,
                filter => ((IGUIDListFilter)filter).Ids = new BLGUIDList(new[] { new BLBaseGUID("tournament-history-2") }))).Guid.Value);
            // The address is given with spaces around it and still matches exactly one row.
            Assert.Equal("tournament-player-2", Assert.Single(await TournamentPlayers(server, filter => filter.IpAddress = " 10.0.0.8 ")).Guid.Value);
        }

        [Fact]
        public async Task TournamentMoneyAdjustmentOfPlayerSummariesNeedsCompletedRegistration()
        {
            var server = await PokerSession.Login();
            var explorer = new PlayerExplorer();
            // The PlayerExplorer is loaded with two player ids before the summary node opens in
            // it, so its rows are the summaries of just these players.
            explorer.Load(new BLGUIDList(new[] { new BLBaseGUID("player-history-1"), new BLBaseGUID("player-history-2") }));
            await ReportsSession.Open(server, ReportsSession.Node(PlayerExplorer.NAME, PokerRegistrator.PLAYER_SUMMARY), explorer);
            // Sorting by account puts halfway at index 0 and windfaller at index 1.
            var summaries = explorer.Rows.Cast<BLPlayerSummaryInfo>().OrderBy(row => row.Player.Account).ToList();
            Assert.Equal(new[] { "halfway", "windfaller" }, summaries.Select(row => row.Player.Account));

            // Both the single and the multi adjustment action are checked against the same
            // selections.
            var single = ActionManager.Instance.GetAction(typeof(AdjustTournamentMoneyAction));
            var mass = ActionManager.Instance.GetAction(typeof(TournamentMoneyMultiAdjustmentAction));
            explorer.SetSelectedObjects(new BLBase[] { summaries[1] });

            // Tournament money is a part of the satellites feature: without it neither action is offered.
            Assert.Equal(ActionState.Hidden, single.CheckActionState(new ActionArgs(explorer, false)));
            Assert.Equal(ActionState.Hidden, mass.CheckActionState(new ActionArgs(explorer, false)));
            // Adding the satellites feature for this server turns both actions from Hidden to
            // Normal while the windfaller summary is selected.
            FeatureManager.Instance.AddFeature(FeatureKeys.SATELLITES, new BLFeatureConfigItem(FeatureKeys.SATELLITES.ToString(), null), server);
            Assert.Equal(ActionState.Normal, single.CheckActionState(new ActionArgs(explorer, false)));
            Assert.Equal(ActionState.Normal, mass.CheckActionState(new ActionArgs(explorer, false)));
            explorer.SetSelectedObjects(new BLBase[] { summaries[0] });
            // The halfway summary alone disables the single action, and having it among the
            // selection disables the mass action as well.
            Assert.Equal(ActionState.Disabled, single.CheckActionState(new ActionArgs(explorer, false)));
            explorer.SetSelectedObjects(summaries.Cast<BLBase>().ToList());
            Assert.Equal(ActionState.Disabled, mass.CheckActionState(new ActionArgs(explorer, false)));
        }

        [Fact]
        public async Task TheCanceledTournamentsPrizesAreDistributedFromItsPlayersRowsOnceByAnAllowedRule()
        {
            var server = await PokerSession.Login();
            var node = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.TOURNAMENT_PLAYERS);
            // Looking the action up from the node's row action types proves the tournament players
            // node offers it.
            var action = ActionManager.Instance.GetAction(Assert.Single(node.RowActionTypes, type => type == typeof(DistributePrizesAction)));
            var explorer = await ReportsSession.Open(server, node);
            var rows = explorer.Rows.Cast<BLTournamentPlayers>().ToList();
            // The Sunday Windfall row leaves the action Disabled, while the row kept as the
            // canceled tournament makes it Normal.
            explorer.SetSelectedObjects(new BLBase[] { rows.First(row => row.EnvironmentName == "Sunday Windfall") });
            Assert.Equal(ActionState.Disabled, action.CheckActionState(new ActionArgs(explorer, false)));
            var canceled = rows.First(row => row.EnvironmentName == "Friday Deepstack");
            explorer.SetSelectedObjects(new BLBase[] { canceled });
            Assert.Equal(ActionState.Normal, action.CheckActionState(new ActionArgs(explorer, false)));

            // The state loads with its allowed rules; without the prize zone the default rule is
            // half equally, half by chips; the lobby timeout is the server's.
            var viewModel = DistributePrizesAction.CreateViewModel(canceled.ContextId, server);
            await viewModel.Load();
            // Three allowed rules load with the state; the default rule and the 60 of the period
            // come from the server, and ViewSettingEnabled is off.
            Assert.Equal(("Tournament", "Friday Deepstack", 3), (viewModel.TournamentType, viewModel.TournamentName, viewModel.RulesList.Count));
            Assert.Equal((PrizesDistributionRule.HalfEquallyHalfByChips, 60, false), (viewModel.SelectedRule, viewModel.Period, viewModel.ViewSettingEnabled));
            Assert.True(viewModel.TournamentIsVisible);
            // The command is executed before the previews, which read
            // viewModel.RuleViewModel.CreateConfig().
            viewModel.RuleChangedCommand.Execute(null);

            // Each rule pays the players out of the pool of their contributions (2 x 110) and
            // the overlay left (1200): half of it equally and half by chips (30000 and 10000), or each
            // his contribution back.
            async Task<string> Payouts(PrizesDistributionRule rule)
            {
                var preview = new CanceledPlayersViewModel(viewModel.TournamentName, new CanceledTournamentRepository(server), canceled.ContextId, rule,
                    viewModel.RuleViewModel.CreateConfig(), DistributePrizesAction.CreateData(server));
                await preview.Load();
                return preview.PayoutsHtml;
            }

            // Worked numbers: the pool is 2 x 110 + 1200 = 1420; one half, 710, gives 355 to each;
            // the other 710 split 30000:10000 gives 532.5 and 177.5; so 355 + 532.5 = 887.5 and
            // 355 + 177.5 = 532.5, which add back up to 1420.
            Assert.Contains("windfaller: 887.5", await Payouts(PrizesDistributionRule.HalfEquallyHalfByChips));
            Assert.Contains("tmgrinder: 532.5", await Payouts(PrizesDistributionRule.HalfEquallyHalfByChips));
            // ReturnContributions pays each player his 110 back; TicketToAll yields no payouts
            // HTML at all.
            Assert.Contains("tmgrinder: 110", await Payouts(PrizesDistributionRule.ReturnContributions));
            Assert.Null(await Payouts(PrizesDistributionRule.TicketToAll));

            // A zero period fails Validate; two hours with ShowInLobby off then passes and is
            // saved.
            viewModel.Period = 0;
            Assert.False(viewModel.Validate());
            viewModel.Period = 2;
            viewModel.PeriodType = DatePeriod.Hour;
            viewModel.ShowInLobby = false;
            Assert.True(await ReportsSession.Save(viewModel));
            var repository = new CanceledTournamentRepository(server);
            // The saved state keeps the tournament out of the lobby.
            Assert.False(((CanceledTournamentState)(await repository.GetState(canceled.ContextId)).Objects.Single()).Visibility);
            // Asking the repository to distribute again after the save returns an unloaded result,
            // so the prizes are not distributed a second time.
            Assert.False((await repository.DistributePrizes(new DistributePrizesArgs(canceled.ContextId, PrizesDistributionRule.ReturnContributions, null, 10, true))).IsLoaded);
        }
    }
}
