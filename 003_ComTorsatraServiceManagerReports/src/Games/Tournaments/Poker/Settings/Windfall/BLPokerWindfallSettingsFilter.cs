using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall
{
    /// <summary>
    /// Filter of the poker windfall settings list: a name mask and the settings' statuses.
    /// </summary>
    [Serializable]
    [Paging]
    [ClassVersion("1.0")]
    internal class BLPokerWindfallSettingsFilter : BLReportBaseFilter
    {
        private string name;

        [DictionarySelector("DYID_TOURNAMENT_SETTING_STATUS", false)]
        private ListSelector status;

        public BLPokerWindfallSettingsFilter(IServer server) : base(server)
        {
        }

        protected BLPokerWindfallSettingsFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        protected BLPokerWindfallSettingsFilter()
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

        public override object GetTransport()
        {
            var filter = new TPokerWindfallSettingsFilter
            {
                name = TLConverter.PrepareString(name),
                status = TLConverter.PrepareGUIDArray(status)
            };
            InitFilter(filter);
            return filter;
        }

        public override string[] GetOrderProperties()
        {
            return new[] { nameof(Name), nameof(Status) };
        }
    }
}
