using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables
{
    /// <summary>
    /// Filter of the poker payout tables list (rows are BLPayoutTablesListItem): the kinds of
    /// table; none chosen lists all.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    internal class BLPayoutTablesListFilter : BLReportBaseFilter
    {
        [DictionarySelector("DYID_PAYOUT_STRUCTURE_TYPE", false)]
        private ListSelector structureTypes;

        public BLPayoutTablesListFilter(IServer server) : base(server)
        {
        }

        protected BLPayoutTablesListFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        protected BLPayoutTablesListFilter()
        {
        }

        [FilterCategory]
        [DisplayText("Type")]
        public ListSelector StructureTypes
        {
            get => structureTypes;
            set => structureTypes = value;
        }

        /// <summary>
        /// The request of the tables list: the chosen kinds as a GUID array.
        /// </summary>
        public override object GetTransport()
        {
            return new TPayoutStructureItemsFilter
            {
                structureType = TLConverter.PrepareGUIDArray(structureTypes)
            };
        }

        public override string[] GetOrderProperties()
        {
            return new[] { nameof(StructureTypes) };
        }
    }
}
