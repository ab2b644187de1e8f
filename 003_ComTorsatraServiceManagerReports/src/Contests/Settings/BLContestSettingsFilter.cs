/*
 * Holds the contest settings report's filter, a name mask and an enabled or disabled choice. It
 * turns them into the server's TContestSettingsListFilter, and the base class fills in its shared
 * fields after the two own ones.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// The filter of the contest settings report: a name mask and the status.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    [Paging]
    internal class BLContestSettingsFilter : BLReportBaseFilter
    {
        private string name;

        [BooleanSelector("Enabled", "Disabled")]
        private BooleanSelector status;

        public BLContestSettingsFilter(IServer server) : base(server)
        {
        }

        /// <summary>
        /// Used when the filter is deserialized; all restoring is left to the base class.
        /// </summary>
        protected BLContestSettingsFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        protected BLContestSettingsFilter()
        {
        }

        [FilterCategory]
        [DisplayText("Name")]
        public string Name
        {
            get => name;
            set => name = value;
        }

        [FilterCategory]
        [DisplayText("Status")]
        public BooleanSelector Status
        {
            get => status;
            set => status = value;
        }

        public override object GetTransport()
        {
            // GetTransport always passes a fresh TContestSettingsListFilter, so the cast in
            // InitFilter holds for calls from here.
            var filter = new TContestSettingsListFilter();
            InitFilter(filter);
            return filter;
        }

        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            var filter = (TContestSettingsListFilter)baseFilter;
            // The name goes through TLConverter.PrepareString before it is sent; enabled takes the
            // selector's Selected value.
            filter.name = TLConverter.PrepareString(Name);
            filter.enabled = status.Selected;
            return base.InitFilter(baseFilter);
        }

        public override string[] GetOrderProperties()
        {
            // Name and Status are the properties the report can order by.
            return new[] { nameof(Name), nameof(Status) };
        }
    }
}
