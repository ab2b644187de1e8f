/*
 * Collects the criteria for a paged player-award list and turns them into a TPlayerAwardListFilter
 * transport. The user edits the date range, login and short-ID upload filters, medal name mask and
 * grantee mask. Calling code can also narrow the query to exact player GUIDs through Ids and to
 * exact medal GUIDs through SetMedals. GetTransport creates the transport, InitFilter fills it,
 * and then the base filter adds its part.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.UploadFilter;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    [Serializable]
    [ClassVersion("1.3")]
    [Paging]
    class BLPlayerAwardFilter : BLReportBaseFilter, IGUIDListFilter
    {
        private BLDateRange dateRange;
        /// <summary>
        /// The login and short-ID fields are UploadFilterData, so each can hold typed values or an
        /// uploaded list. The QueryFilterSelector keys tie each one to its query filter type.
        /// </summary>
        [QueryFilterSelector(QueryFilterTypeKey.PlayerLogin)]
        private UploadFilterData<string> playerLogin;
        [QueryFilterSelector(QueryFilterTypeKey.PlayerShortId)]
        private UploadFilterData<int?> playerShortId;
        private string medalName;
        private string grantee;
        /// <summary>
        /// The two GUID lists are [NonSerialized], so they are lost when the filter is serialized
        /// and restored. Code that needs them must set them again.
        /// </summary>
        [NonSerialized]
        private BLGUIDList playerIds;
        [NonSerialized]
        private BLGUIDList medalIds;

        protected BLPlayerAwardFilter() { }

        protected BLPlayerAwardFilter(IServer server) : base(server) { }

        protected BLPlayerAwardFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx) { }

        [FilterCategory]
        [DisplayText("Date")]
        public BLDateRange DateRange
        {
            get => dateRange;
            set => dateRange = value;
        }
        [FilterCategory]
        [DisplayText("Player")]
        [EditMaskString(EditMaskKeys.AlphanumHyphenSpaceLowerUpper)]
        [UploadFilterDataText("logins")]
        public UploadFilterData<string> PlayerLogin
        {
            get => playerLogin;
            set => playerLogin = value;
        }
        [FilterCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        [EditMaskString(EditMaskKeys.NumericNullable)]
        [UploadFilterDataText("short IDs")]
        public UploadFilterData<int?> PlayerShortId
        {
            get => playerShortId;
            set => playerShortId = value;
        }
        [FilterCategory]
        [DisplayText("Medal name")]
        [EditMaskString(EditMaskKeys.AlphanumHyphenSpaceLowerUpper)]
        public string MedalName
        {
            get => medalName;
            set => medalName = value;
        }
        [FilterCategory]
        [DisplayText("Grantee")]
        [EditMaskString(EditMaskKeys.AlphanumHyphenSpaceLowerUpper)]
        public string Grantee
        {
            get => grantee;
            set => grantee = value;
        }
        /// <summary>
        /// Ids reads and writes only the player GUID list. Medal GUIDs can be set only through
        /// SetMedals and have no getter.
        /// </summary>
        public BLGUIDList Ids
        {
            get => playerIds;
            set => playerIds = value;
        }

        public void SetMedals(BLGUIDList medalIds)
        {
            this.medalIds = medalIds;
        }
        public override object GetTransport()
        {
            TPlayerAwardListFilter filter = new TPlayerAwardListFilter();
            InitFilter(filter);
            return filter;
        }

        /// <summary>
        /// The cast needs a TPlayerAwardListFilter. The login and short-ID parts are created fresh
        /// on each call and then filled from the upload data, so nothing is carried over from an
        /// earlier call.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            TPlayerAwardListFilter filter = (TPlayerAwardListFilter)baseFilter;
            // false is passed through to PrepareDateRange as it stands.
            filter.date = TLConverter.PrepareDateRange(dateRange, false);
            filter.medalNameMask = TLConverter.PrepareString(medalName);
            filter.granteeNameMask = TLConverter.PrepareString(grantee);
            // Both GUID arrays come from fields that may be unset. An empty player list therefore
            // reaches PrepareGUIDArray like any other value.
            filter.concretePlayerIds = TLConverter.PrepareGUIDArray(playerIds);
            filter.concreteMedalIds = TLConverter.PrepareGUIDArray(medalIds);
            filter.login = new TPlayerLogin();
            SetUploadFilterData(playerLogin, filter.login);
            filter.shortId = new TPlayerShortId();
            SetUploadFilterData(playerShortId, filter.shortId);
            return base.InitFilter(baseFilter);
        }

        public override string[] GetOrderProperties()
        {
            // Ids and the medal list are not user columns, so they are not listed here.
            return new[] { "DateRange", "PlayerLogin", "PlayerShortId", "MedalName", "Grantee" };
        }
    }
}
