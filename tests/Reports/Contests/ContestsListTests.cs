/*
 * Logs in, opens the contest settings node and follows one setting's contests link. It checks that
 * the new explorer lists only that setting's runs, in order, and then narrows the list by status.
 * Finally the unscoped contests list node is filtered to the paying status. A status filter takes
 * effect only after the values are selected on the filter and LoadReport is called, so the reload
 * must follow the selection.
 */
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList;
using Com.Torsatra.ServiceManager.ReportsBase;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Contests
{
    /// <summary>
    /// The contests list: the contest settings' "View contests list" link opens it for the
    /// settings; its status filter.
    /// </summary>
    public class ContestsListTests
    {
        [Fact]
        public async Task ContestsLinkListsTheRunsOfTheSourceSettingByStatus()
        {
            var server = await ContestsSession.Login();
            var settings = new ServerExplorer();
            await settings.OpenNode(server, ContestsSession.Node("Contest settings"));
            var weekly = settings.Rows.Cast<ContestSettingsReport>().Single(row => row.Name == "Weekly cash drop");

            // The count is taken before Goto so the next assertion proves the link opened exactly
            // one new form, which Last then returns.
            var count = FormManager.Instance.Controllers.Count;
            settings.LinksManager.Goto(new[] { weekly }, ContestSettingExplorer.CONTESTS_LINK);
            Assert.Equal(count + 1, FormManager.Instance.Controllers.Count);
            var explorer = Assert.IsType<ContestSettingExplorer>(FormManager.Instance.Controllers.Last());
            // The opened explorer has a single node; opening it loads the runs of the setting
            // passed to Goto.
            await explorer.OpenNode(server, Assert.Single(explorer.GetNodes(server)));

            var runs = explorer.Rows.Cast<ContestsListReport>().ToList();
            Assert.Equal(new[] { "Weekly cash drop #1", "Weekly cash drop #2", "Weekly cash drop #3" }, runs.Select(run => run.Name));
            // Every run carries the source setting's Guid, so the list is scoped to that setting
            // rather than to all settings.
            Assert.All(runs, run => Assert.Equal(weekly.Guid.Value, run.ContestSettingId.Value));
            Assert.Equal(ContestStatus.Paying, runs[1].Status);

            var filter = (BLContestsListFilter)explorer.CurrentFilter;
            // Selecting Active and ReadyToPay drops run #2, which is Paying; only #3 is left after
            // the reload, so run #1 is in neither status.
            filter.Statuses.Select(new object[] { ContestStatus.Active, ContestStatus.ReadyToPay });
            await explorer.LoadReport();
            Assert.Equal("Weekly cash drop #3", ((ContestsListReport)Assert.Single(explorer.Rows)).Name);

            // In the Server Explorer the list is of every setting's contests; the one-off contest being
            // paid is its setting's current contest.
            var all = new ServerExplorer();
            await all.OpenNode(server, ContestsSession.Node("Contests list"));
            ((BLContestsListFilter)all.CurrentFilter).Statuses.Select(new object[] { ContestStatus.Paying });
            await all.LoadReport();
            // Both the members and their order are asserted: the weekly run comes before the
            // one-off autumn run.
            Assert.Equal(new[] { "Weekly cash drop #2", "Autumn cash drop #1" }, all.Rows.Cast<ContestsListReport>().Select(run => run.Name));
        }
    }
}
