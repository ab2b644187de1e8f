/*
 * Tests the wallet range tables, the per-wallet table set with its tab view model, and the wallet
 * and pocket pickers. The last two tests run against a logged-in session and its cached server
 * data. Each test builds values and then asserts their ordering, equality and the exceptions their
 * validation throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletPocket;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Reports.ReportsSession;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    public class WalletTests
    {
        /// <summary>
        /// Two ranges starting at 0.01 and 10 with values 1 and 2. They serve both as a wallet's
        /// table and as the default table.
        /// </summary>
        private static readonly RangedValue[] Defaults = { new RangedValue(0.01m, 1m), new RangedValue(10m, 2m) };

        [Fact]
        public void RangedValuesLinkTheirThresholdsAndKeepTheirRule()
        {
            // The thresholds are given as 5 then 1, and the assertions below show the table sorts
            // them ascending.
            var values = new RangedValues(Guid("wallet-usd"), new[] { new RangedValue(5m, 3m), new RangedValue(1m, 2m) }, new PositiveValueSpecification());

            // Each range ends one cent below the next threshold, so 5 gives 4.99. The last range
            // has no upper bound.
            Assert.Equal(new decimal?[] { 4.99m, null }, values.Values.Select(value => value.Range.To));
            Assert.Equal(new[] { 1m, 5m }, values.Values.Select(value => value.Threshold));
            // WithValues keeps the PositiveValueSpecification passed at construction, so a value
            // of 0 is refused.
            Assert.Throws<ArgumentException>(() => values.WithValues(new[] { new RangedValue(1m, 0m) }));
            Assert.Throws<ArgumentOutOfRangeException>(() => new RangedValue(0m, 1m));
            // The tables of two wallets are equal when their ranges and values are.
            Assert.True(values.Equals(new RangedValues(Guid("wallet-eur"), values.Values)));
        }

        [Fact]
        public async Task WalletRangedValuesHoldOneTablePerGeneralWallet()
        {
            var context = new SessionContext(await Login());
            var eur = new RangedValues(Guid("wallet-eur"), new[] { new RangedValue(0.01m, 5m) });
            var tokens = new RangedValues(Guid("wallet-tokens"), Defaults);

            // The tokens table is dropped and USD, which was not passed, gets the default table.
            // The result holds one table per general wallet, with USD first.
            var walletValues = new WalletRangedValues(new[] { tokens, eur }, Defaults, new PositiveValueSpecification(), context);
            Assert.Equal(new[] { "wallet-usd", "wallet-eur" }, walletValues.Ranges.Select(range => range.WalletId.Value));
            // Because equality ignores the wallet id, USD's filled-in table compares equal to
            // DefaultRange.
            Assert.True(walletValues.Ranges[0].Equals(walletValues.DefaultRange));
            // The EUR table differs from the defaults, so the set is not default. With no tables
            // given, every wallet falls back to the defaults.
            Assert.False(walletValues.IsDefault);
            Assert.True(walletValues.WithRanges(new RangedValues[0]).IsDefault);
            // Passing the same wallet's table twice throws.
            Assert.Throws<ArgumentException>(() => walletValues.WithRanges(new[] { eur, eur }));

            // The default wallet's tab comes first, then filled ones; edits mark a tab filled.
            var viewModel = new WalletRangedValuesViewModel(walletValues.WithRanges(new RangedValues[0]), context);
            var usdTab = viewModel.RangeViewModels[0];
            Assert.Equal(new[] { "USD", "EUR" }, viewModel.RangeViewModels.Select(tab => tab.WalletName));
            Assert.False(usdTab.IsFilled);
            // This sets the value of the range whose threshold is 10, and the edit alone marks the
            // tab filled.
            usdTab.Items[1].Value = 7m;
            Assert.True(usdTab.IsFilled);
            // GetWalletRangedValues rebuilds the tables from the tabs, so the edit shows up there.
            Assert.Equal(7m, viewModel.GetWalletRangedValues().Ranges[0].Values[1].Value);
        }

        [Fact]
        public async Task WalletPickersListTheServersWallets()
        {
            var server = await Login();
            var data = SessionDataCache.Instance[server];
            // A single group holding only the server's general wallet types.
            var general = new Dictionary<string, IReadOnlyList<BLWalletType>> { { "Currencies", data.GetWalletTypes(WalletAttributes.General).Values.ToList() } };

            var picker = new WalletSingleSelectViewModel();
            picker.SetWallets(general);
            picker.SelectWallet(Guid("wallet-eur"));
            Assert.Equal(Guid("wallet-eur"), picker.SelectedWallet);
            // Before SetCurrencyCodes an item shows the wallet's name. After it, the items show
            // currency codes.
            Assert.Equal("Euro", picker.SelectedItem.Text);
            picker.SetCurrencyCodes(general, data.ServerFormatProvider);
            Assert.Equal(new[] { "USD", "EUR" }, picker.AllItems.Select(item => item.Text));
            // The tokens wallet is not among the general wallets, so selecting it throws.
            Assert.Throws<InvalidOperationException>(() => picker.SelectWallet(Guid("wallet-tokens")));

            // The pockets are listed for each wallet in turn, EUR before USD, and for each pocket
            // in dictionary order.
            var pockets = new WalletPockets(new Dictionary<BLBaseGUID, string> { { Guid("pocket-cash"), "Cash" }, { Guid("pocket-bonus"), "Bonus" } }, server);
            Assert.Equal(new[] { "EUR Cash", "EUR Bonus", "USD Cash", "USD Bonus" },
                pockets.GetWalletPockets().Select(pocket => new WalletPocketItem(pocket).ToString()));
        }
    }
}
