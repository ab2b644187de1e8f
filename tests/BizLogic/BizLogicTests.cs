/*
 * Unit tests of business-logic helpers: GUID-keyed dictionaries and their copies, transport
 * arguments, entity items, linked ranges, weekday lists, URL validation, class versions and type
 * predicates. The nested types supply just enough to construct the types under test. Server gives
 * a fixed name and URL for server-bound GUIDs, and Item reaches the entity item constructor.
 * VersionedReport carries a class version, while VersionedFilter carries none.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DateRange;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.BizLogic.WeekDay;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.BizLogic
{
    public class BizLogicTests
    {
        private class Server : IServer
        {
            public string ServerName => "test";

            public string Url => "http://localhost/";
        }

        private class Item : BLEntityItem
        {
            /// <summary>
            /// Passes null as the base constructor's second argument; only the TEntityItem's guid
            /// and name are read in these tests.
            /// </summary>
            public Item(TEntityItem item) : base(item, null)
            {
            }
        }

        /// <summary>
        /// The attribute's 1.7 appears as the last two parts of the full version asserted below;
        /// the filter without an attribute gets 0.0 there.
        /// </summary>
        [ClassVersion("1.7")]
        private class VersionedReport : BLBase
        {
        }

        private class VersionedFilter : BLBaseFilter
        {
        }

        private static TGuid Guid(string value) => new TGuid { value = value };

        [Fact]
        public void GuidDictionaryFindsBaseEntryByServerGuidAndAnswersUnknownKeysWithErrorText()
        {
            var server = new Server();
            var dictionary = new GUIDDictionary(server, "DYID_TEST");
            // Stored under a server-bound key, yet found by a bare base GUID with the same value
            // as well. A key that is absent returns the ErrorString text instead of throwing, and
            // the non-generic indexer rejects a plain string key with InvalidCastException.
            dictionary[new BLGUID(server, Guid("a1"))] = "Alpha";

            Assert.Equal("Alpha", dictionary[new BLBaseGUID("a1")]);
            Assert.Equal("Alpha", dictionary[new BLGUID(server, Guid("a1"))]);
            Assert.Equal(new ErrorString().ToString(), dictionary[new BLBaseGUID("b2")]);
            Assert.Throws<InvalidCastException>(() => ((IDictionary)dictionary)["a1"]);
        }

        [Fact]
        public void GuidDictionaryCopyIsIndependentButSharedDictionaryIsNot()
        {
            var inner = new Dictionary<BLBaseGUID, string> { { new BLBaseGUID("a1"), "Alpha" } };
            // Wraps the given dictionary, so writes through shared land in inner; the copy
            // constructor takes the entries present at that moment and nothing written later.
            var shared = new GUIDDictionary(new Server(), "DYID_TEST", inner);
            var copy = new GUIDDictionary("DYID_COPY", shared);

            shared[new BLBaseGUID("b2")] = "Beta";

            Assert.Equal("Beta", inner[new BLBaseGUID("b2")]);
            Assert.False(copy.ContainsKey(new BLBaseGUID("b2")));
            Assert.Equal(1, copy.Count);
        }

        [Fact]
        public void EntityItemArgsSendGivenGuidsOrNullForAll()
        {
            var transport = ((IDictionaryServiceTransportable)new BLEntityItemArgs(new[] { new BLBaseGUID("a1") })).CreateTransport();

            // Given GUIDs are sent as their string values; no argument and an empty array both
            // send null.
            Assert.Equal("a1", Assert.Single(transport.guids).value);
            Assert.Null(new BLEntityItemArgs().CreateTransport().guids);
            Assert.Null(new BLEntityItemArgs(new BLBaseGUID[0]).CreateTransport().guids);
        }

        [Fact]
        public void EntityItemReadsGuidAndNameAndLeavesMissingGuidNull()
        {
            var item = new Item(new TEntityItem { guid = Guid("a1"), name = "Alpha" });

            Assert.Equal(new BLBaseGUID("a1"), item.Guid);
            Assert.Equal("Alpha", item.Name);
            // A TEntityItem without a guid gives an item whose Guid is null rather than an error.
            Assert.Null(new Item(new TEntityItem { name = "None" }).Guid);
        }

        [Fact]
        public void LinkedRangeShiftsAndComparesByValue()
        {
            var range = new LinkedRange(1, 5);

            // Shifting adds the offset to both ends, so (1, 5) by 2 gives (3, 7); an open end
            // stays null. The single range keeps only the start, equality compares values, and a
            // clone has the same hash.
            Assert.Equal(new LinkedRange(3, 7), range.CreateShiftedRange(2));
            Assert.Equal(new LinkedRange(3, null), new LinkedRange(1, null).CreateShiftedRange(2));
            Assert.Equal(new LinkedRange(1), range.CreateSingleRange());
            Assert.NotEqual(new LinkedRange(1, 6), range);
            Assert.Equal(range.GetHashCode(), range.Clone().GetHashCode());
        }

        [Fact]
        public void WeekDaysKeepOrderAndRejectDuplicatesAndNull()
        {
            var days = new WeekDays(new[] { DayOfWeek.Friday, DayOfWeek.Monday });

            // Days keep the order they were given in rather than weekday order, so Friday stays
            // ahead of Monday.
            Assert.Equal(new[] { DayOfWeek.Friday, DayOfWeek.Monday }, days.DaysOfWeek);
            Assert.Throws<TorsatraException>(() => new WeekDays(new[] { DayOfWeek.Monday, DayOfWeek.Monday }));
            Assert.Throws<ArgumentNullException>(() => new WeekDays(null));
        }

        [Theory]
        [InlineData("http://server", true)]
        [InlineData("HTTPS://server", true)]
        [InlineData("/relative/path", true)]
        [InlineData("http://", false)]
        [InlineData("ftp://server", false)]
        public void UrlValidatorAcceptsHttpHttpsAndRelativeUrls(string url, bool valid)
        {
            Assert.Equal(valid, new UrlValidator().Validate(url));
        }

        [Fact]
        public void VersionControllerVersionsReportsAndFiltersAndRejectsOtherTypes()
        {
            Assert.Equal("20.2.1.7", VersionController.Instance.GetClassVersionFull(typeof(VersionedReport)));
            Assert.Equal("20.2.0.0", VersionController.Instance.GetClassVersionFull(typeof(VersionedFilter)));
            // A type that is neither a report nor a filter has no class version and is rejected.
            Assert.Throws<TorsatraException>(() => VersionController.Instance.GetClassVersionFull(typeof(string)));
        }

        [Fact]
        public void SummableAndPeriodTypesAreRecognised()
        {
            // The interface itself counts as summable but decimal does not, and a nullable
            // DateTime is not taken as a DateTime. The attribute refuses an empty list of period
            // types, and an unset PeriodType reads as Custom.
            Assert.True(typeof(ISummableValueObject).IsSummable());
            Assert.False(typeof(decimal).IsSummable());
            Assert.True(typeof(BLDateTimeRange).IsDateTimeRange());
            Assert.False(typeof(DateTime?).IsDateTime());
            Assert.Throws<ArgumentException>(() => new RollingPeriodTypesAttribute());
            Assert.Equal(PeriodType.Custom, default(PeriodType));
        }
    }
}
