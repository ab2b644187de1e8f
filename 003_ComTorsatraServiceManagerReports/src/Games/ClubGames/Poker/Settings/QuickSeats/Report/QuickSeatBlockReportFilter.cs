/*
 * Turns the quick seat block list's name and status conditions into a TQuickSeatBlockFilter. The
 * status is kept as a yes/no selector and is mapped to the server's status id only when the
 * transport is built.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report
{
    /// <summary>
    /// Filter of the quick seat block list: a part of the block name and the status.
    /// </summary>
    [Serializable]
    [NoPaging]
    [ClassVersion("1.0")]
    internal class QuickSeatBlockReportFilter : BLReportBaseFilter
    {
        [BooleanSelector("Active", "Inactive")]
        private BooleanSelector active;

        protected QuickSeatBlockReportFilter(IServer server)
            : base(server)
        {
        }

        protected QuickSeatBlockReportFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        protected QuickSeatBlockReportFilter()
        {
        }

        [FilterCategory]
        [DisplayText("Name")]
        public string Name { get; set; }

        [FilterCategory]
        [DisplayText("Status")]
        public BooleanSelector Active
        {
            get => active;
            set => active = value;
        }

        public override object GetTransport()
        {
            // The status ids come from the server's cached constants, so Server must already be
            // set when this runs.
            var statuses = SessionDataCache.Instance[Server].Constants.QuickSeatBlockStatuses;
            // Null when there is no selector or nothing is chosen; then no status is sent.
            var selected = active?.Selected;
            // Example: Selected true sends statuses.Active and false sends statuses.Inactive, each
            // passed through PrepareGuid.
            var filter = new TQuickSeatBlockFilter
            {
                name = Name.PrepareString(),
                status = selected == null ? null : (selected.Value ? statuses.Active : statuses.Inactive).PrepareGuid()
            };
            // The base class then fills the shared part of the same object.
            InitFilter(filter);
            return filter;
        }

        public override string[] GetOrderProperties() => new[] { nameof(Name), nameof(Active) };
    }
}
