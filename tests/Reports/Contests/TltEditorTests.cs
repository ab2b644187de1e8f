/*
 * Exercises the TLT points-table parameters. A new contest is given one simple table, saved, and
 * read back through ContestSettingRepository. It is then reopened twice: once to switch to two
 * conditional tables, once to check that an emptied condition list is an error. The last test
 * checks that the table dialog's Table still refers to the passed table while editing and carries
 * the edits only after OkCommand.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SessionBased.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Contests
{
    /// <summary>
    /// The TLT parameters editor through the contest setting editor and the server stand-in.
    /// </summary>
    public class TltEditorTests
    {
        [Fact]
        public async Task ATltContestIsSavedWithItsTableAndReopensWithItsConditions()
        {
            var server = await ContestsSession.Login();
            var create = new TestContestSettingActionLogic(server);
            await create.Create();
            var name = "TLT " + Guid.NewGuid().ToString("N");
            create.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            create.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.Tlt;
            var tlt = Assert.IsType<TournamentsLbpTableViewModel>(create.ViewModel.ParametersViewModel);
            // A new TLT contest starts in simple-expression mode, with "tournament" as its only
            // condition object.
            Assert.True(tlt.SimpleExpression);
            Assert.Equal(new[] { "tournament" }, tlt.ConditionObjects.Keys);
            // One row awards 100 points to places 1 – 3; the next awards 20 to the top 10 percent.
            tlt.SimpleExpressionTableViewModel.Rows.Add(new LbpTableRowViewModel { Places = 3, Points = 100 });
            tlt.SimpleExpressionTableViewModel.Rows.Add(new LbpTableRowViewModel { Percents = 10, Points = 20 });
            tlt.SimpleExpressionTableViewModel.LosersPoints = 1;
            Assert.True(await create.Save());

            BLBaseGUID id = (await ContestsSession.FindByName(server, name)).Guid;
            var stored = Assert.IsType<TournamentLbpTableContestSettingParameters>((await new ContestSettingRepository(server).GetContestSetting(id)).Value.ContestSettingParameters);
            var table = stored.Tables.Single();
            // Each row keeps only the field it was given; the other reads back as null.
            Assert.Equal(new int?[] { 3, null }, table.Rows.Select(r => r.Places));
            Assert.Equal(new decimal?[] { null, 10 }, table.Rows.Select(r => r.Percents));
            Assert.Equal(1m, table.LosersPoints);

            // Two tables chosen by condition reopen as a condition list; the row's editor keeps the table.
            var edit = new TestContestSettingActionLogic(server);
            await edit.Edit(id, ContestType.Tlt, ContestSchedulePeriod.OnlyOnce);
            var reopened = (TournamentsLbpTableViewModel)edit.ViewModel.ParametersViewModel;
            // Leaving simple-expression mode switches the editor to the condition list.
            reopened.SimpleExpression = false;
            // An emptied condition list is refused.
            reopened.Conditions.Add(new ExtendedCondition("a", new LbpTableData(new TltPointsTable())));
            reopened.Conditions.Clear();
            Assert.True(reopened.HasErrors);
            reopened.Conditions.Add(new ExtendedCondition("tournament.buyIn > 10", new LbpTableData(table)));
            // The conditions control's Add makes a row with its own empty table.
            var added = new LbpTableConditionsControlNodesFactory(null).CreateCondition();
            added.Condition = "tournament.buyIn <= 10";
            reopened.Conditions.Add(added);
            // The first condition's tooltip shows the place range with its points, then the
            // percent row, then the losers' points, separated by Environment.NewLine.
            Assert.Equal("1 – 3  100" + Environment.NewLine + "10%     20" + Environment.NewLine + "losers   1", ((LbpTableData)reopened.Conditions[0].Data).Tooltip);
            Assert.True(await edit.Save());
            var tables = ((TournamentLbpTableContestSettingParameters)(await new ContestSettingRepository(server).GetContestSetting(id)).Value.ContestSettingParameters).Tables;
            Assert.Equal(new[] { "tournament.buyIn > 10", "tournament.buyIn <= 10" }, tables.Select(t => t.Condition));
            // The factory-made condition is stored with a table that has no rows.
            Assert.Empty(tables[1].Rows);

            // Reopened conditional tables are checked again once their list is emptied.
            var again = new TestContestSettingActionLogic(server);
            await again.Edit(id, ContestType.Tlt, ContestSchedulePeriod.OnlyOnce);
            var conditional = (TournamentsLbpTableViewModel)again.ViewModel.ParametersViewModel;
            // Clearing right away, with no add first, also sets HasErrors, so reopened conditional
            // tables are validated as well.
            conditional.Conditions.Clear();
            Assert.True(conditional.HasErrors);
        }

        [Fact]
        public void TheTableDialogKeepsTheTableUntilOk()
        {
            // One row giving 5 points to first place, losers' points 0 and condition "c".
            var table = new TltPointsTable(new[] { new TltPointsTableRow(1, null, 5) }, 0, "c");
            var dialog = new LbpTableWindowViewModel(table);
            dialog.Open();
            dialog.TableViewModel.LosersPoints = 2;
            // The edit is not applied yet: Table is still the object passed in.
            Assert.Same(table, dialog.Table);
            dialog.OkCommand.Execute(null);
            // After OK the losers' points are 2, while the condition and the row's points carry
            // over from the original.
            Assert.Equal((2m, "c", 5m), (dialog.Table.LosersPoints, dialog.Table.Condition, dialog.Table.Rows.Single().Points));
        }
    }
}
