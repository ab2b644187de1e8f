using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable
{
    /// <summary>
    /// A payout table in the table picker: its name, the name and value of its kind, and whether it
    /// may still be edited.
    /// </summary>
    internal class PayoutTableItemViewModel : GuidItemViewModel
    {
        public PayoutTableItemViewModel(string name, BLBaseGUID key, string structureTypeName, PayoutStructureType structureType, bool editable)
            : base(key, name, true, true)
        {
            StructureTypeName = structureTypeName;
            StructureType = structureType;
            IsEditable = editable;
        }

        public string StructureTypeName { get; }

        public PayoutStructureType StructureType { get; }

        public bool Editable => IsEditable;
    }
}
