using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable
{
    /// <summary>
    /// The rows editor of one kind of payout table inside the payout table window.
    /// </summary>
    internal interface IPayoutStructureItemsViewModel
    {
        bool IsReadOnly { get; set; }

        bool EnableExport { get; set; }

        bool ContainsItems { get; }

        WebDocPage DocPage { get; }

        DelegateCommand InsertItemCommand { get; }

        DelegateCommand DeleteSelectedItemsCommand { get; }

        void CreateDefaultItems();

        void SetItems(BLBasePayoutTable payoutTable);

        BLBasePayoutTable SaveStructure(string name, BLBaseGUID structureId);
    }
}
