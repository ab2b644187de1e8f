/*
 * The filter of the Iovation settings report. It adds no criteria to the transport beyond what the
 * base filter sets, and the report is not paged.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    /// <summary>
    /// The filter of the Iovation settings report, which has the server's one row of settings.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    [NoPaging]
    internal class BLIovationSettingsFilter : BLReportBaseFilter
    {
        protected BLIovationSettingsFilter()
        {
        }

        protected BLIovationSettingsFilter(IServer server) : base(server)
        {
        }

        protected BLIovationSettingsFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        public override object GetTransport()
        {
            // An empty transport filter, completed only by InitFilter's common fields.
            return InitFilter(new TIovationSettingsFilter());
        }
    }
}
