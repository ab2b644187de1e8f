using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;
using Com.Torsatra.ServiceManager.ReportsBase;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Casino
{
    /// <summary>
    /// The "Edit jackpot" row action of the jackpots list (G7-G13): offered on the rows it edits,
    /// and each jackpot loaded as the kind its editor takes and saved back. The editors' windows and
    /// forms are not opened (no WPF nor display under Mono).
    /// </summary>
    public class JackpotEditTests
    {
        static JackpotEditTests()
        {
            // The casino reports are registered once, by the casino tests.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CasinoTests).TypeHandle);
        }

        private static BLBaseGUID Id(string value) => new BLBaseGUID(value);

        [Fact]
        public async Task EditJackpotIsOfferedOnTheJackpotRowsOfEveryKindItEditsButTheOldContestJackpot()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var node = ReportsSession.Node(ServerExplorer.NAME, "Casino", "Jackpots");
            Assert.Contains(typeof(EditJackpotInfoAction), node.RowActionTypes);
            var explorer = await ReportsSession.Open(server, node);
            var rows = explorer.Rows.Cast<JackpotReport>().ToList();
            Assert.Superset(new[] { JackpotType.BadBeatJackpot, JackpotType.CasinoJackpot, JackpotType.ContestJackpot, JackpotType.ContestJackpotV2, JackpotType.GoldJackpot, JackpotType.WindfallJackpot }.ToHashSet(),
                rows.Select(row => row.JackpotType).ToHashSet());
            var action = ActionManager.Instance.GetAction(typeof(EditJackpotInfoAction));
            foreach (var row in rows)
            {
                explorer.SetSelectedObjects(new[] { row });
                Assert.Equal(row.JackpotType == JackpotType.ContestJackpot ? ActionState.Disabled : ActionState.Normal,
                    action.CheckActionState(new ActionArgs(explorer, false)));
            }
        }

        [Fact]
        public async Task EachJackpotLoadsAsTheKindItsEditorTakes()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var repository = new JackpotRepository(server);

            // G7: a slot jackpot with its amounts and settings.
            var slot = (await repository.GetJackpot<BLJackpotSettings>(Id("jackpot-slot-1"))).Value;
            Assert.Equal("Lucky sevens", slot.Name);
            Assert.Equal(80m, slot.CurrentAmount.Value);
            Assert.Equal(100m, slot.InitialAmount.Value);
            Assert.Equal(0.025, slot.Percent, 6);
            // G9: the gold jackpot.
            Assert.IsType<BLGoldJackpot>((await repository.GetJackpot<BLGoldJackpot>(Id("jackpot-gold-1"))).Value);
            // G10: the contest jackpot and the leaderboard contest its button opens.
            var contest = (await repository.GetJackpot<BLContestJackpot>(Id("jackpot-contest-1"))).Value;
            Assert.Equal(75m, contest.CurrentAmount.Value);
            Assert.Equal("contest-setting-weekly-drop", contest.Settings.LeaderboardSettingsId.Value);
            // G11: the windfall jackpot with its setting, whose status the server reports.
            var windfall = (await repository.GetJackpot<BLWindfallJackpot>(Id("jackpot-windfall-2"))).Value;
            Assert.Equal("windfall-setting-2", windfall.WindfallJackpotSettings.WindfallSettingsId.Value);
            Assert.Equal("setting-status-active", windfall.WindfallJackpotSettings.WindfallStatus.Value);
        }

        [Fact]
        public async Task SlotAndWindfallJackpotsAreSavedWithTheirNewAmountsAndKeepTheirSettings()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var repository = new JackpotRepository(server);

            var slot = (await repository.GetJackpot<BLJackpotSettings>(Id("jackpot-slot-1"))).Value;
            slot.CurrentAmount = new Money(120m, slot.WalletId);
            Assert.True((await repository.SetJackpot(slot)).IsLoaded);
            var storedSlot = (await repository.GetJackpot<BLJackpotSettings>(Id("jackpot-slot-1"))).Value;
            Assert.Equal(120m, storedSlot.CurrentAmount.Value);
            Assert.Equal(0.025, storedSlot.Percent, 6);

            var windfall = (await repository.GetJackpot<BLWindfallJackpot>(Id("jackpot-windfall-1"))).Value;
            windfall.CurrentAmount = 300m;
            var saved = await repository.SetJackpot(windfall, "Top up");
            Assert.True(saved.IsLoaded);
            Assert.Equal(300m, saved.Value.CurrentAmount);
            var storedWindfall = (await repository.GetJackpot<BLWindfallJackpot>(Id("jackpot-windfall-1"))).Value;
            Assert.Equal(300m, storedWindfall.CurrentAmount);
            Assert.Equal("windfall-setting-1", storedWindfall.WindfallJackpotSettings.WindfallSettingsId.Value);
            Assert.Equal("setting-status-virgin", storedWindfall.WindfallJackpotSettings.WindfallStatus.Value);
        }
    }
}
