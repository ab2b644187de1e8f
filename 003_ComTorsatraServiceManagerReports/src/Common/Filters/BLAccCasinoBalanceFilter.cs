/*
 * Casino balance accounting filter that adds a face selection to its base. GetTransport creates a
 * TAccountingFilter, and InitFilter writes the face names into it before the base fills the rest.
 * GetOrderProperties gives the display order: face, then the inherited Wallet, then the reporting
 * period.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    [Serializable]
    [NoPaging]
    [ClassVersion("1.3")]
    internal class BLAccCasinoBalanceFilter : BLCashTokensAccountingFilter
    {
        [FaceSelector(FeatureKeys.FACE_ACCOUNTING)]
        private FaceFilter faceNames;

        protected BLAccCasinoBalanceFilter()
        {
        }

        protected BLAccCasinoBalanceFilter(IServer server)
            : base(server)
        {
        }

        protected BLAccCasinoBalanceFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Face")]
        [Feature(FeatureKeys.FACE_ACCOUNTING)]
        public FaceFilter FaceNames
        {
            get { return faceNames; }
            set { faceNames = value; }
        }

        public override object GetTransport()
        {
            var tfilter = new TAccountingFilter();
            InitFilter(tfilter);
            return tfilter;
        }

        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            // Callers must pass a TAccountingFilter. Any other TBaseFilter throws
            // InvalidCastException here.
            var filter = (TAccountingFilter)baseFilter;
            // The selected faces are converted to the transport's array of network names.
            filter.faces = TLConverter.PrepareNetworkNamesArray(faceNames);
            // Base fields are filled after faces, on the same object, which is then returned.
            base.InitFilter(filter);
            return filter;
        }

        public override string[] GetOrderProperties()
        {
            return new[] { nameof(FaceNames), nameof(Wallet), nameof(ReportPeriodWithTime) };
        }
    }
}
