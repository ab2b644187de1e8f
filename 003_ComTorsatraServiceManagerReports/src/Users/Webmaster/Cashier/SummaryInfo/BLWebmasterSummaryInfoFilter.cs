namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.SummaryInfo
{
    using System;
    using System.Runtime.Serialization;
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Com.Torsatra.ServiceManager.Reports.Base;
    using Com.Torsatra.ServiceManager.Reports.Common;

    /// <summary>
    /// The affiliates' summary report's filter: a login mask; in the affiliate explorer Ids narrows
    /// it to the explorer's affiliates.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    [Paging]
    class BLWebmasterSummaryInfoFilter : BLReportBaseFilter, IGUIDListFilter
    {
        [NonSerialized]
        private BLGUIDList webmasters;

        protected BLWebmasterSummaryInfoFilter()
        {
        }

        protected BLWebmasterSummaryInfoFilter(IServer server) : base(server)
        {
        }

        protected BLWebmasterSummaryInfoFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Affiliate")]
        public string Login { get; set; }

        /// <summary>
        /// The affiliates the report is narrowed to; null for all.
        /// </summary>
        public BLGUIDList Ids
        {
            get => webmasters;
            set => webmasters = value;
        }

        public override object GetTransport()
        {
            return InitFilter(new TWebmasterSummaryInfoFilter { login = TLConverter.PrepareString(Login), webmasters = TLConverter.PrepareGUIDArray(webmasters) });
        }
    }
}
