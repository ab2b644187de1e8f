/*
 * Tests how a server's statistics list becomes view items, and how a filter's statistics choice
 * offers the server's groups. The statistics groups in the session data decide which values format
 * as percents. The first test forces the invariant culture, so the decimal point and group
 * separator it asserts do not depend on the machine.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Reports.ReportsSession;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    /// <summary>
    /// A filter with a statistics choice, as the tournament players' filter has.
    /// </summary>
    [System.Serializable]
    internal class TestStatisticsFilter : Com.Torsatra.ServiceManager.Reports.Base.BLReportBaseFilter
    {
        protected TestStatisticsFilter(IServer server)
            : base(server)
        {
        }

        public SessionStatisticsFilter Statistics { get; set; }

        public override object GetTransport() => null;
    }

    public class SessionStatisticsTests
    {
        /// <summary>
        /// Builds a transport list with a fixed game style, each value carried as a TDecimal
        /// string.
        /// </summary>
        private static TSessionStatisticsList Statistics(params (string name, string value)[] items)
        {
            return new TSessionStatisticsList
            {
                gameStyle = "Tight aggressive",
                items = items.Select(item => new TSessionStatistics { name = item.name, value = new TDecimal { value = item.value } }).ToArray()
            };
        }

        [Fact]
        public async Task SessionStatisticsShowAsTheServersGroupsDescribeThem()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // The old culture is restored in finally, so later work on this thread is unaffected
            // even if an assertion fails.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var server = await Login();
                var list = Statistics(("VPIP", "23.5"), ("Aggression factor", "1234.5")).Create(server);
                // IsPercents comes from the session groups: VPIP is marked as percents and
                // Aggression factor is not.
                Assert.Equal(new[] { true, false }, list.Items.Select(item => item.IsPercents));
                Assert.False(list.ShowGameStyle);

                // The game style shows only on a server licensed for the HUD.
                var hud = await Login();
                // Only this second server gets the HUD feature, so ShowGameStyle differs between
                // the two lists.
                FeatureManager.Instance.AddFeature(FeatureKeys.HUD, new BLFeatureConfigItem("HUD", null), hud);
                var withStyle = Statistics(("VPIP", "23.5"), ("Aggression factor", "1234.5")).Create(hud);
                Assert.True(withStyle.ShowGameStyle);

                // Percents show two decimals and a % sign, other values show two decimals and a
                // group separator. The property formatter prefixes the game style and drops the %
                // sign.
                Assert.Equal(new[] { "23.50%", "1,234.50" }, withStyle.Items.Select(item => new SessionStatisticsItemViewModel(item).Value));
                Assert.Equal("Tight aggressive: 23.50, 1,234.50", new SessionStatisticsPropertyDescriptor().ValueFormatter.Format(withStyle, null));
                Assert.Equal("Common/SessionStatistics/SessionStatisticsResources.xaml", new SessionStatisticsPropertyDescriptor().ResourcesPath);

                // A null list gives no items, and a statistic name missing from the groups throws
                // KeyNotFoundException.
                Assert.Empty(((TSessionStatisticsList)null).Create(server).Items);
                Assert.Throws<KeyNotFoundException>(() => Statistics(("Unknown", "1")).Create(server));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public async Task StatisticsChoiceOffersTheServersGroups()
        {
            var statistics = CreateFilter<TestStatisticsFilter>(await Login()).Statistics;

            Assert.Equal(new[] { "VPIP", "PFR" }, statistics.Groups["Preflop"]);
            // The choice starts with nothing selected.
            Assert.Empty(statistics);
            statistics.Select(new[] { "Went to showdown", "VPIP" });
            // The selection follows group order (VPIP first), not the order passed to Select.
            Assert.Equal(new[] { "VPIP", "Went to showdown" }, statistics);
            Assert.Throws<System.ArgumentOutOfRangeException>(() => statistics.Select(new[] { "Unknown" }));

            // Even with every statistic chosen the choice keeps offering to clear it.
            var copy = (SessionStatisticsFilter)statistics.Clone();
            // The clone is changed on its own; the original still counts two selected entries
            // afterwards.
            copy.Select(copy.Groups.Values.SelectMany(entries => entries));
            Assert.False(copy.IsSelectedAll());
            Assert.Equal(2, statistics.Count());
        }
    }
}
