/*
 * Turns the poker table list's name and status conditions into a TPokerTableGroupFilter. It always
 * asks for table groups and never for boost pools.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// Filter of the poker table list (table groups, not boost pools): a part of the name and the
    /// status.
    /// </summary>
    [Serializable]
    [NoPaging]
    [ClassVersion("1.2")]
    internal class PokerTableReportFilter : BLReportBaseFilter
    {
        [BooleanSelector("Active", "Inactive")]
        private BooleanSelector active;

        protected PokerTableReportFilter(IServer server)
            : base(server)
        {
        }

        protected PokerTableReportFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        protected PokerTableReportFilter()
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
            // boost is fixed to false whatever the user chooses. The status selection is sent as
            // the nullable bool itself: null when there is no selector or nothing is chosen,
            // otherwise true or false. Unlike the quick seat filter, no status id is looked up.
            var filter = new TPokerTableGroupFilter
            {
                boost = false,
                name = Name.PrepareString(),
                active = active?.Selected
            };
            // The base class adds the shared part to the same object.
            InitFilter(filter);
            return filter;
        }

        public override string[] GetOrderProperties() => new[] { nameof(Name), nameof(Active) };
    }
}
