/*
 * Builds report filters through ReportsSession.CreateFilter and checks the transport objects that
 * GetTransport sends to the server. It covers the accounting filters' default wallet, the
 * user-currency and face options, how periods widen to what the server keeps, and a binary
 * serialization round trip. It also covers an adjustments filter's optional fields and the alias
 * selector's fixed choices against its mask. Wallets and other ids are looked up by key through
 * ReportsSession.Guid.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters.Initiator;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Reports.ReportsSession;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    /// <summary>
    /// An adjustments list's filter as the reports derive them.
    /// </summary>
    [Serializable]
    [Paging]
    internal class TestAdjustmentFilter : BLBaseAdjustmentFilter
    {
        /// <summary>
        /// The filter is created through CreateFilter with a server; the [Paging] attribute is what
        /// makes it send a page size, unlike the accounting filter.
        /// </summary>
        protected TestAdjustmentFilter(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Deserialization constructor passed to the base, needed because the class is
        /// [Serializable] and its base takes part in that pattern.
        /// </summary>
        protected TestAdjustmentFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }
    }

    public class CommonFiltersTests
    {
        [Fact]
        public async Task AccountingFiltersBuildTheirTransports()
        {
            var server = await Login();

            var accounting = CreateFilter<BLAccountingFilter>(server);
            // An untouched accounting filter sends the default wallet, a period from today and no
            // faces; maxResults 0 means no page size is sent.
            var transport = (TAccountingFilter)accounting.GetTransport();
            Assert.Equal("wallet-usd", transport.wallet.value);
            Assert.Equal(DateTime.Today, transport.period.from);
            Assert.Null(transport.faces);
            Assert.Equal(0, transport.maxResults);

            // Where the user's own currency may be chosen it is the start, and goes as no wallet.
            var preferred = CreateFilter<BLAccountingWithUserPreferredFilter>(server);
            // The user's own currency is the starting choice and is sent as a null wallet, leaving
            // the currency choice to the server.
            Assert.Null(((TAccountingFilter)preferred.GetTransport()).wallet);
            preferred.Wallet.Selected = Guid("wallet-eur");
            Assert.Equal("wallet-eur", ((TAccountingFilter)preferred.GetTransport()).wallet.value);
            // A wallet the filter does not offer is refused with ArgumentOutOfRangeException
            // rather than ignored.
            Assert.Throws<ArgumentOutOfRangeException>(() => preferred.Wallet.Selected = Guid("wallet-tokens"));
            // A plain accounting filter must always have a wallet, so clearing it throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => accounting.Wallet.Selected = null);

            // Faces are offered only on a server licensed for face accounting.
            Assert.Null(CreateFilter<BLAccCasinoBalanceFilter>(server).FaceNames);
            // A second login gives a separate server, so the feature added to it leaves the first
            // server's filters without faces.
            var licensed = await Login();
            FeatureManager.Instance.AddFeature(FeatureKeys.FACE_ACCOUNTING, new BLFeatureConfigItem("FACE_ACCOUNTING", null), licensed);
            var balance = CreateFilter<BLAccCasinoBalanceFilter>(licensed);
            // Faces being offered does not mean any are sent: with none selected the transport's
            // faces stay null.
            Assert.Null(((TAccountingFilter)balance.GetTransport()).faces);
            balance.FaceNames.Select(new[] { "casino" });
            Assert.Equal(new[] { "casino" }, ((TAccountingFilter)balance.GetTransport()).faces);
            Assert.Throws<ArgumentOutOfRangeException>(() => balance.FaceNames.Select(new[] { "other" }));
        }

        [Fact]
        public async Task AccountingPeriodsWidenToTheDataTheServerKeepsAndSurviveSaving()
        {
            var server = await Login();
            var filter = CreateFilter<BLAccountingFilter>(server);
            // Example: From is 200 days back at 13:00, past 7 + 90 days, so it widens to the first
            // of that month; To is 30 days back, past 7 days, so it widens to the end of that day,
            // the next midnight less one tick.
            var now = DateTime.Now;
            var old = now.Date.AddDays(-200).AddHours(13);
            var daily = now.Date.AddDays(-30).AddHours(13);

            // Older than 7 + 90 days the server keeps months, older than 7 days whole days.
            filter.ReportPeriodWithTime.From = old;
            filter.ReportPeriodWithTime.To = daily;
            var period = ((TAccountingFilter)filter.GetTransport()).period;
            Assert.Equal(new DateTime(old.Year, old.Month, 1), period.from);
            Assert.Equal(daily.Date.AddDays(1).AddTicks(-1), period.to);

            // Two hours back is inside the last 7 days, so the time is sent unchanged.
            var recent = now.AddHours(-2);
            filter.ReportPeriodWithTime.From = recent;
            Assert.Equal(recent, ((TAccountingFilter)filter.GetTransport()).period.from);

            // A saved filter comes back for the same server, with its config attached again.
            filter.ReportPeriodWithTime.From = old;
            // BinaryFormatter round-trips the whole filter; the restored copy must find the same
            // server by Url and widen its period again from the restored value.
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, filter);
                stream.Position = 0;
                var restored = (BLAccountingFilter)formatter.Deserialize(stream);
                Assert.Equal(server.Url, restored.Server.Url);
                Assert.Equal(new DateTime(old.Year, old.Month, 1), ((TAccountingFilter)restored.GetTransport()).period.from);
                Assert.Equal("wallet-usd", ((TAccountingFilter)restored.GetTransport()).wallet.value);
            }
        }

        [Fact]
        public async Task AdjustmentFilterSendsInitiatorsAndAmountAndLeavesEmptyFieldsOut()
        {
            var server = await Login();
            var filter = CreateFilter<TestAdjustmentFilter>(server);

            // With nothing set, the optional fields are left out as nulls rather than sent empty,
            // and the page size comes from the filter.
            var empty = (TAdjustmentListFilter)filter.GetTransport();
            Assert.Null(empty.amount);
            Assert.Null(empty.initiators);
            Assert.Null(empty.wallets);
            Assert.Equal(filter.PageSize, empty.maxResults);

            // A range with only a lower bound sends "10.5" as text and leaves the upper bound
            // null.
            filter.Amount = new BLDecimalRange(10.5m, null);
            // Example: " boss " is trimmed to "boss" and the empty login becomes null, while each
            // initiator still sends its type.
            filter.InitiatorFilters = new InitiatorFilters(new[] { new InitiatorFilter(InitiatorType.Admin, " boss "), new InitiatorFilter(InitiatorType.System, "") });
            filter.Wallets.Select(new[] { Guid("wallet-eur") });
            var transport = (TAdjustmentListFilter)filter.GetTransport();
            Assert.Equal("10.5", transport.amount.from.value);
            Assert.Null(transport.amount.to);
            Assert.Equal(new[] { "initiator-type-admin", "initiator-type-system" }, Array.ConvertAll(transport.initiators, initiator => initiator.type.value));
            Assert.Equal(new[] { "boss", null }, Array.ConvertAll(transport.initiators, initiator => initiator.login));
            Assert.Equal("wallet-eur", transport.wallets[0].value);
            Assert.Throws<ArgumentOutOfRangeException>(() => filter.Wallets.Select(new[] { Guid("wallet-tokens") }));
        }

        [Fact]
        public void AliasSelectorSendsEitherTheFixedChoiceOrTheMask()
        {
            // The selector is driven through ICustomItemSingleSelector, the interface that offers
            // the three fixed choices plus free text.
            var alias = new AliasSelector();
            var selector = (ICustomItemSingleSelector)alias;

            Assert.Equal(new object[] { "Custom value", "Is set", "Is not set" }, selector.Items);
            Assert.Null(selector.SelectedValue);

            // Free text is trimmed and sent as a mask; the set/not set flag stays null.
            selector.SelectedValue = "  vip* ";
            var masked = alias.Value.CreateTransport();
            Assert.Equal("vip*", masked.aliasMask);
            Assert.Null(masked.aliasIsSet);

            // A fixed choice sends only the flag: "Is not set" gives aliasIsSet false and no mask.
            selector.SelectedValue = "Is not set";
            Assert.Equal("Is not set", selector.SelectedValue);
            var notSet = alias.Value.CreateTransport();
            Assert.False(notSet.aliasIsSet);
            Assert.Null(notSet.aliasMask);

            // A blank mask is no condition at all.
            selector.SelectedValue = "   ";
            Assert.Null(selector.SelectedValue);
            Assert.Null(alias.Value.CreateTransport().aliasMask);
            Assert.Null(alias.Value.CreateTransport().aliasIsSet);
        }
    }
}
