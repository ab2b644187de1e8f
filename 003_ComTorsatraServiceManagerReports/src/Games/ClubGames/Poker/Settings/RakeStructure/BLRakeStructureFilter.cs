/*
 * Defines the filter for the rake structure list: a used/not-used status selector and a name text,
 * both shown under the filter category. When the list is requested, the filter is turned into a
 * TRakeStructureFilter transport. The class is serializable and has its own serialization
 * constructor, and the NoPaging attribute marks the list as unpaged.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure
{
    [Serializable]
    [ClassVersion("1.4")]
    [NoPaging]
    internal class BLRakeStructureFilter : BLReportBaseFilter
    {
        /// <summary>
        /// The selector's two labels match the Status text that list rows show for true and false.
        /// </summary>
        [BooleanSelector("Used", "Not used")]
        private BooleanSelector active;
        private string name;

        protected BLRakeStructureFilter (IServer server) : base(server)
        {
        }

        protected BLRakeStructureFilter (SerializationInfo si, StreamingContext ctx) : base (si, ctx)
        {
        }

        protected BLRakeStructureFilter ()
        {
        }

        [FilterCategory]
        [DisplayText("Status")]
        public BooleanSelector Active
        {
            get { return active; }
            set { active = value; }
        }

        [FilterCategory]
        [DisplayText("Name")]
        [EditMaskString(EditMaskKeys.CharFilter)]
        public string Caption
        {
            get { return name; }
            set { name = value; }
        }

        public override object GetTransport ()
        {
            // The selected status and the prepared name are set on the transport first, and
            // InitFilter then adds what the base filter contributes.
            TRakeStructureFilter result = new TRakeStructureFilter();

            result.active = active.Selected;
            result.name = TLConverter.PrepareString(name);

            InitFilter(result);

            return result;
        }

        public override string[] GetOrderProperties()
        {
            // Sets the order of the filter fields: name first, then status.
            return new[] { nameof(Caption), nameof(Active) };

        }
    }
}
