/*
 * Filters the promotional code list by part of a code name and, optionally, by a set of affiliate
 * ids. GetTransport turns both into a TPromoCodeListFilter, and InitFilter completes the
 * transport.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes
{
    /// <summary>
    /// The promotional code list's filter: a part of the name; in the affiliate explorer Ids
    /// narrows it to the explorer's affiliates.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    class BLPromoCodeListFilter : BLReportBaseFilter, IGUIDListFilter
    {
        /// <summary>
        /// NonSerialized, so a saved and restored filter comes back with no affiliate ids; they
        /// have to be set again through Ids.
        /// </summary>
        [NonSerialized]
        private BLGUIDList affiliates;

        protected BLPromoCodeListFilter()
        {
        }

        protected BLPromoCodeListFilter(IServer server) : base(server)
        {
        }

        /// <summary>
        /// Deserialization constructor: only what the base restores comes back, since affiliates is
        /// not serialized.
        /// </summary>
        protected BLPromoCodeListFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Promotional code")]
        public string Name { get; set; }

        /// <summary>
        /// Gives access to affiliates through the IGUIDListFilter property.
        /// </summary>
        public BLGUIDList Ids
        {
            get => affiliates;
            set => affiliates = value;
        }

        public override object GetTransport()
        {
            // An empty Name is converted by PrepareString, and the affiliate list by
            // PrepareGUIDArray, before InitFilter fills in the base fields.
            return InitFilter(new TPromoCodeListFilter
            {
                name = TLConverter.PrepareString(Name),
                affiliate = TLConverter.PrepareGUIDArray(affiliates)
            });
        }
    }
}
