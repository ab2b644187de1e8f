/*
 * Carries the affiliate list of the revenue adjustments report to the server. GetTransport copies
 * Ids into a TAccAffAdjustmentsFilter and passes that through the base class's InitFilter before
 * returning it.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.AffiliateRevenueAdjustments
{
    using System;
    using System.Runtime.Serialization;
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Com.Torsatra.ServiceManager.Reports.Base;
    using Com.Torsatra.ServiceManager.Reports.Common;

    /// <summary>
    /// The affiliates' revenue adjustments report's filter; in the affiliate explorer Ids narrows
    /// it to the explorer's affiliates.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    [NoPaging]
    class BLAccAffAdjustmentsFilter : BLReportBaseFilter, IGUIDListFilter
    {
        /// <summary>
        /// The field is marked NonSerialized, so a filter restored through the SerializationInfo
        /// constructor has null Ids until they are set again.
        /// </summary>
        [NonSerialized]
        private BLGUIDList webmasters;

        protected BLAccAffAdjustmentsFilter()
        {
        }

        protected BLAccAffAdjustmentsFilter(IServer server) : base(server)
        {
        }

        protected BLAccAffAdjustmentsFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        public BLGUIDList Ids
        {
            get => webmasters;
            set => webmasters = value;
        }

        public override object GetTransport()
        {
            // The GUID list is converted on every call, so the transport always reflects the
            // current Ids.
            return InitFilter(new TAccAffAdjustmentsFilter { webmasters = TLConverter.PrepareGUIDArray(webmasters) });
        }
    }
}
