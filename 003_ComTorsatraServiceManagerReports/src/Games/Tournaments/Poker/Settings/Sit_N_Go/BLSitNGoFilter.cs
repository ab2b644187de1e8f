/*
 * Holds the name mask and the selected statuses the admin enters for the Sit'n'Go settings list,
 * and turns them into the transport filter sent to the server. The live and windfall filters reuse
 * both fields and override only CreateTransport to send a different filter type. Paging and
 * serialization come through the attributes and the base class.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go
{
    /// <summary>
    /// Filter of the poker Sit'n'Go settings list: a name mask and the settings' statuses.
    /// </summary>
    [Serializable]
    [Paging]
    [ClassVersion("1.0")]
    internal class BLSitNGoFilter : BLReportBaseFilter
    {
        /// <summary>
        /// Holds the name text exactly as typed; PrepareString converts it only when the transport
        /// is built.
        /// </summary>
        private string name;

        /// <summary>
        /// The selected statuses, taken from the tournament setting status dictionary.
        /// </summary>
        [DictionarySelector("DYID_TOURNAMENT_SETTING_STATUS", false)]
        private ListSelector status;

        public BLSitNGoFilter(IServer server) : base(server)
        {
        }

        protected BLSitNGoFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        protected BLSitNGoFilter()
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
        public ListSelector Status
        {
            get => status;
            set => status = value;
        }

        /// <summary>
        /// The steps run in order: the transport comes from the virtual CreateTransport, the name
        /// and statuses are converted into it, and the base class's InitFilter is applied last to
        /// that same object before it is returned.
        /// </summary>
        public override object GetTransport()
        {
            var filter = CreateTransport();
            filter.name = TLConverter.PrepareString(name);
            filter.status = TLConverter.PrepareGUIDArray(status);
            InitFilter(filter);
            return filter;
        }

        /// <summary>
        /// The request the list's rows answer.
        /// </summary>
        protected virtual TSitNGoSettingsFilter CreateTransport()
        {
            return new TSitNGoSettingsFilter();
        }

        /// <summary>
        /// Sets the property order: name first, then status.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[] { nameof(Name), nameof(Status) };
        }
    }
}
