using System.ComponentModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable
{
    /// <summary>
    /// A row of the payout tables list: the table's name, its kind and whether it may still be
    /// edited (a table no tournament setting uses yet).
    /// </summary>
    internal class BLPayoutTablesListItem : BLReportBase
    {
        public BLPayoutTablesListItem(TPayoutStructureItem transport, IServer server)
            : base(transport, server)
        {
            Name = transport.name;
            Editable = transport.editable;
            StructureType = TLConverter.GetTypesSelector("DYID_PAYOUT_STRUCTURE_TYPE", server, transport.structureType);
            StructureTypeId = new PayoutStructureTypeEnumConverter(Constants.PayoutStructureTypes)
                .CreateEnum(TLConverter.GetBaseGUID(transport.structureType));
        }

        [DisplayName("Name")]
        public string Name { get; }

        [DisplayName("Type")]
        public TypesSelector StructureType { get; }

        [Browsable(false)]
        public PayoutStructureType StructureTypeId { get; }

        [DisplayName("Editable")]
        public bool Editable { get; }

        public override string GetCaption()
        {
            return Name;
        }
    }
}
