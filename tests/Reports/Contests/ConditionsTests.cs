/*
 * Builds TLT contest conditions with ExtendedConditionsBuilder and the formula parameter menu
 * offered through the contest editor, then saves and reopens them. The builder takes the condition
 * objects and the menu; InsertFormula writes a menu item's formula into a condition's text, and
 * Check returns every problem as one text, or null when there is none. The second test calls Check
 * directly with a hand-built object set and menu to show its error texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Contests
{
    /// <summary>
    /// TLT conditions built with the formula parameters menu the server supplies, and the
    /// rules the conditions builder checks.
    /// </summary>
    public class ConditionsTests
    {
        [Fact]
        public async Task AConditionBuiltWithTheMenuIsCheckedSavedAndReopened()
        {
            var server = await ContestsSession.Login();
            // A new setting switched to TLT exposes the parameters view model whose menu holds the
            // server's formula parameters.
            var create = new TestContestSettingActionLogic(server);
            await create.Create();
            var name = "TLT conditions " + Guid.NewGuid().ToString("N");
            create.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            create.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.Tlt;
            var tlt = (TournamentsLbpTableViewModel)create.ViewModel.ParametersViewModel;
            Assert.Equal(new[] { "buyIn", "entries", "prizePool" }, tlt.FormulaParameterMenuItems.Select(item => item.Header));

            // The conditions control's builder, as the view joins it to the editor.
            tlt.SimpleExpression = false;
            // The builder shares the view model's condition objects and menu, the same ones the
            // editor validates with.
            var builder = new ExtendedConditionsBuilder(tlt.ConditionObjects, tlt.FormulaParameterMenuItems);
            // The row's table gives the winner points: a leaderboard without points is refused.
            var row = new ExtendedCondition(string.Empty, new LbpTableData(new TltPointsTable(new[] { new TltPointsTableRow(1, null, 10m) }, 0m, null)));
            tlt.Conditions.Add(row);
            // ConditionErrors holds what Check returned, and HasErrors follows it, so the whole
            // editor's Validate fails too.
            tlt.ConditionErrors = builder.Check(tlt.Conditions);
            Assert.True(tlt.HasErrors);
            Assert.False(create.ViewModel.Validate());
            // InsertFormula appends the item's full formula, "tournament." plus the parameter
            // name, to the row's current text.
            builder.InsertFormula(row, tlt.FormulaParameterMenuItems[0]);
            row.Condition += " > 10 and ";
            builder.InsertFormula(row, tlt.FormulaParameterMenuItems[1]);
            Assert.Equal("tournament.buyIn > 10 and tournament.entries", row.Condition);
            row.Condition += " >= 50";
            tlt.ConditionErrors = builder.Check(tlt.Conditions);
            Assert.False(tlt.HasErrors);
            Assert.True(await create.Save());

            // The saved setting is found by its unique name, which is why the name carries a fresh
            // GUID.
            BLBaseGUID id = (await ContestsSession.FindByName(server, name)).Guid;
            var edit = new TestContestSettingActionLogic(server);
            await edit.Edit(id, ContestType.Tlt, ContestSchedulePeriod.OnlyOnce);
            var reopened = (TournamentsLbpTableViewModel)edit.ViewModel.ParametersViewModel;
            // A stored condition reopens in the extended form, not as the simple expression table.
            Assert.False(reopened.SimpleExpression);
            Assert.Equal("tournament.buyIn > 10 and tournament.entries >= 50", reopened.Conditions.Single().Condition);
            Assert.Null(new ExtendedConditionsBuilder(reopened.ConditionObjects, reopened.FormulaParameterMenuItems).Check(reopened.Conditions));
        }

        [Fact]
        public void TheBuilderRefusesEmptyConditionsUnknownObjectsAndUnknownParameters()
        {
            var objects = new Dictionary<string, BLConditionObject> { [ParameterConsts.TOURNAMENT] = new BLConditionObject(ParameterConsts.TOURNAMENT) };
            // The menu is built for the tournament object with only buyIn, so any other tournament
            // parameter is unknown.
            var menu = new FormulaMenuCreator(ParameterConsts.TOURNAMENT, null).Create(new[] { "buyIn" });
            var builder = new ExtendedConditionsBuilder(objects, menu);
            // Example: the blank text is reported as empty, the second passes, "player" is no
            // known object, and the fourth fails on rake even though its buyIn part is valid.
            var conditions = new[] { " ", "tournament.buyIn > 10.5", "player.level > 1", "tournament.rake > 1 or tournament.buyIn < 2" }
                .Select(text => new ExtendedCondition(text, null));

            // Errors are joined with new lines and numbered from 1 by position; valid conditions
            // add nothing.
            Assert.Equal(string.Join(Environment.NewLine,
                    "Condition 1 is empty",
                    "Condition 3: unknown object 'player'",
                    "Condition 4: unknown parameter 'tournament.rake'"),
                builder.Check(conditions));
            // Without parameters from the server no parameter may be read.
            Assert.Equal("Condition 1: unknown parameter 'tournament.buyIn'",
                new ExtendedConditionsBuilder(objects, null).Check(new[] { new ExtendedCondition("tournament.buyIn > 1", null) }));
        }
    }
}
