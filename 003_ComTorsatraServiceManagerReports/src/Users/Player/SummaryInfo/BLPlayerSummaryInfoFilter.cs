using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo
{
    /// <summary>
    /// The player summary report's filter: in the Player Explorer Ids narrows it to the
    /// explorer's players.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    internal class BLPlayerSummaryInfoFilter : BLReportBaseFilter, IGUIDListFilter
    {
        [NonSerialized]
        private BLGUIDList players;

        protected BLPlayerSummaryInfoFilter()
        {
        }

        protected BLPlayerSummaryInfoFilter(IServer server) : base(server)
        {
        }

        protected BLPlayerSummaryInfoFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        /// <summary>
        /// The players the report is narrowed to; null for all.
        /// </summary>
        public BLGUIDList Ids
        {
            get => players;
            set => players = value;
        }

        public override object GetTransport()
        {
            return InitFilter(new TPlayerSummaryInfoFilter { players = TLConverter.PrepareGUIDArray(players) });
        }
    }
}
