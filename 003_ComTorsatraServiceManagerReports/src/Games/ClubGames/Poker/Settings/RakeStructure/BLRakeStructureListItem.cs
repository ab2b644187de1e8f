/*
 * Read-only list row for one rake structure, built from a TRakeStructureListItem transport. It
 * keeps the name and turns the active flag into status text, and its caption and column order come
 * from the overrides.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure
{
    [ClassVersion("1.2")]
    internal class BLRakeStructureListItem : BLReportBase
    {
        private readonly string name;
        private readonly string status;

        protected BLRakeStructureListItem (TRakeStructureListItem transport, IServer server)
            : base(transport, server)
        {
            name = transport.name;
            // True becomes "Used" and false becomes "Not used", the same labels the filter's
            // status selector uses.
            status = transport.active ? "Used" : "Not used";
        }

        /// <summary>
        /// The parameterless constructor leaves Name and Status null.
        /// </summary>
        protected BLRakeStructureListItem ()
        {
        }

        [CommonCategory]
        [DisplayText("Name")]
        public string Name
        {
            get { return name; }
        }

        [CommonCategory]
        [DisplayText("Status")]
        public string Status
        {
            get { return status; }
        }

        public override string GetCaption ()
        {
            return "Rake Structure";
        }

        public override string[] GetOrderProperties ()
        {
            return new[] { nameof(Name), nameof(Status) };
        }
    }
}
