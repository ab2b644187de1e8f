/*
 * Sends the chargebacks report's affiliate list to the server. GetTransport places Ids into a
 * TWebmasterChargebacksFilter and returns it after the base class's InitFilter has handled it.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.Chargebacks
{
    using System;
    using System.Runtime.Serialization;
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Com.Torsatra.ServiceManager.Reports.Base;
    using Com.Torsatra.ServiceManager.Reports.Common;

    /// <summary>
    /// The affiliates' chargebacks report's filter; in the affiliate explorer Ids narrows it to the explorer's affiliates.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    [NoPaging]
    class BLAccAffiliateChargebacksFilter : BLReportBaseFilter, IGUIDListFilter
    {
        /// <summary>
        /// The field is excluded from serialization, so a deserialized filter starts with null Ids
        /// until they are assigned again.
        /// </summary>
        [NonSerialized]
        private BLGUIDList webmasters;

        protected BLAccAffiliateChargebacksFilter()
        {
        }

        protected BLAccAffiliateChargebacksFilter(IServer server) : base(server)
        {
        }

        protected BLAccAffiliateChargebacksFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        public BLGUIDList Ids
        {
            get => webmasters;
            set => webmasters = value;
        }

        public override object GetTransport()
        {
            // PrepareGUIDArray runs on every call, so the transport reflects whatever Ids holds at
            // that moment.
            return InitFilter(new TWebmasterChargebacksFilter { webmasters = TLConverter.PrepareGUIDArray(webmasters) });
        }
    }
}
