/*
 * Tests the per-server session data loaded at login and read through SessionDataCache,
 * SessionContext and AllDictionaries. This covers options, languages, wallets, time zones, face
 * and coarsening configs and statistics groups. Also tests the TLConverter dictionary selectors,
 * and a filter whose ListSelector fields are filled from their DictionarySelector attributes. Each
 * test starts from Login in ReportsSession and reads the data through the cache keyed by the
 * returned server.
 */
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Reports.ReportsSession;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    /// <summary>
    /// A filter with dictionary choices, as the reports' filters have.
    /// </summary>
    [System.Serializable]
    internal class TestDictionaryFilter : Com.Torsatra.ServiceManager.Reports.Base.BLReportBaseFilter
    {
        /// <summary>
        /// With the true argument this list starts with every item chosen, as asserted below.
        /// Countries, declared without it, starts with none.
        /// </summary>
        [DictionarySelector("DYID_JACKPOT_STATUS", true)]
        private ListSelector statuses;

        [DictionarySelector("SYNTH_COUNTRIES")]
        private ListSelector countries;

        /// <summary>
        /// The constructor is protected; the tests build the filter through CreateFilter.
        /// </summary>
        protected TestDictionaryFilter(IServer server)
            : base(server)
        {
        }

        public ListSelector Statuses => statuses;

        public ListSelector Countries => countries;

        /// <summary>
        /// The filter sends nothing; only its selectors are checked.
        /// </summary>
        public override object GetTransport() => null;
    }

    public class SessionDataTests
    {
        [Fact]
        public async Task SessionDataIsLoadedAtLoginFromTheServer()
        {
            var server = await Login();
            var data = SessionDataCache.Instance[server];
            var context = new SessionContext(server);

            // The context hands back the very instance held by the cache.
            Assert.Same(data, context.SessionData);
            Assert.Equal(new LanguageCode("EN"), data.Options.DefaultLanguageCode);
            Assert.Equal(Guid("wallet-usd"), data.Options.DefaultWalletId);
            Assert.Equal(Guid("initiator-type-admin"), context.Constants.InitiatorTypes.Admin);
            Assert.Equal(new[] { "en", "de", "ru" }, data.Languages.Select(language => language.Code.Code));
            // The wallet attribute filters which wallets are listed: General gives the two
            // currencies, and Free gives only the token wallet.
            Assert.Equal(new[] { "US Dollar", "Euro" }, data.GetWalletNames(WalletAttributes.General).Values);
            Assert.Equal(new[] { "wallet-tokens" }, data.GetWalletTypes(WalletAttributes.Free).Keys.Select(id => id.Value));
            // A wallet of no currency shows by its short name.
            Assert.Equal(new[] { "USD", "EUR", "TKN" }, new[] { "wallet-usd", "wallet-eur", "wallet-tokens" }.Select(id => data.GetWalletCurrencyCode(Guid(id))));
            Assert.Contains("Asia/Tokyo", data.TimeZoneIds);
            Assert.Equal(new[] { "demo", "casino" }, data.FaceConfig.GroupedFacesCollection["Main"]);
            Assert.Equal(7, data.AccCoarseningConfig.HourlyDays);
            Assert.True(data.SessionStatisticsFilterGroups["Preflop"].Single(entry => entry.Name == "VPIP").IsPercents);
            // Dictionaries are reachable both through the context and through AllDictionaries with
            // the server.
            Assert.Equal("Disabled", context.Dictionaries.GetDictionary("DYID_JACKPOT_STATUS")[Guid("jackpot-status-disabled")]);
            Assert.Equal("Malta", AllDictionaries.Instance.GetDictionary("SYNTH_COUNTRIES", server)[Guid("country-mt")]);
        }

        [Fact]
        public async Task UnknownServersWalletsAndDictionariesAreRefused()
        {
            var server = await Login();
            // A second login gives a server for which the cache holds no data, so its indexer
            // throws.
            var notLoaded = await ServerManager.Instance.Login(Url, "siteadmin", "siteadmin");

            Assert.Throws<TorsatraException>(() => SessionDataCache.Instance[notLoaded]);
            Assert.Throws<TorsatraException>(() => AllDictionaries.Instance.GetDictionary("DYID_UNKNOWN", server));
            // For a wallet it does not know, GetWalletType throws ArgumentException while
            // GetWalletCurrencyCode returns null.
            Assert.Throws<System.ArgumentException>(() => SessionDataCache.Instance[server].GetWalletType(Guid("wallet-gold")));
            Assert.Null(SessionDataCache.Instance[server].GetWalletCurrencyCode(Guid("wallet-gold")));
        }

        [Fact]
        public async Task DictionaryChoicesOfferTheServersItems()
        {
            var server = await Login();
            // The selector is built from a dictionary id, the server and an initial key. Value is
            // the dictionary text for that key.
            var status = TLConverter.GetTypesSelector("DYID_JACKPOT_STATUS", server, new TransportLayer.TGuid { value = "jackpot-status-active" });
            Assert.Equal("Active", status.Value);
            status.Selected = Guid("jackpot-status-disabled");
            Assert.Equal("jackpot-status-disabled", TLConverter.PrepareSelected(status).value);
            // Selected accepts only keys in the dictionary; both null and an unknown key throw
            // ArgumentOutOfRangeException.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => status.Selected = null);
            Assert.Throws<System.ArgumentOutOfRangeException>(() => status.Selected = Guid("jackpot-status-unknown"));

            var language = TLConverter.GetTypesSelector("SYNTH_LANGUAGES", server, SessionDataCache.Instance[server].Options.DefaultLanguageCode, false);
            Assert.Equal("English", language.Value);
            language.Selected = new LanguageCode("de");
            // The generic PrepareSelected returns the chosen key with its own type, here a
            // LanguageCode.
            Assert.Equal("de", TLConverter.PrepareSelected<LanguageCode>(language).Code);

            // A value the dictionary lacks, as a server may send, shows as it is.
            Assert.Equal("country-xx", TLConverter.GetTypesSelector("SYNTH_COUNTRIES", server, new TransportLayer.TGuid { value = "country-xx" }).Value);
            // A selector made with no initial key prepares to null.
            Assert.Null(TLConverter.PrepareSelected(TLConverter.GetTypesSelector("SYNTH_COUNTRIES", server, true)));

            // A filter's dictionary lists start with all or none of their items chosen.
            var filter = CreateFilter<TestDictionaryFilter>(server);
            Assert.Equal(new[] { "jackpot-status-active", "jackpot-status-disabled" }, filter.Statuses.PrepareGUIDArray().Select(id => id.value));
            // With nothing chosen, PrepareGUIDArray returns null rather than an empty array.
            Assert.Null(filter.Countries.PrepareGUIDArray());
            filter.Countries.Select(new object[] { Guid("country-de") });
            Assert.Equal("country-de", filter.Countries.PrepareGUIDArray().Single().value);
            // Select rejects a key outside the dictionary just as Selected does.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => filter.Countries.Select(new object[] { Guid("country-xx") }));
        }
    }
}
