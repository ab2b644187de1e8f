/*
 * Backs the fixed payout grid with editable rows, inherited from MultiSelectionViewModel, and a
 * list of ticket-type choices with display names. SetItems rebuilds that list from the session
 * dictionary before replacing the rows, so the name lookups the view uses have entries to match.
 * SaveStructure turns the current rows, in list order, back into a BLFixedPayoutTable. Row numbers
 * are reassigned from 1 each time CheckCommands runs.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.ToolBar;
using Com.Torsatra.ServiceManager.Reports.Properties;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed.View
{
    internal class FixedPayoutStructureViewModel : MultiSelectionViewModel<FixedPayoutStructureItemViewModel>, IPayoutStructureItemsViewModel, IEnableExportViewModel
    {
        private readonly SessionContext sessionContext;
        private readonly DialogService dialogService;

        private bool enableExport;

        public FixedPayoutStructureViewModel(SessionContext sessionContext, DialogService dialogService)
        {
            this.sessionContext = sessionContext;
            this.dialogService = dialogService;
            // The list stays empty until SetItems or CreateDefaultItems fills it.
            PayoutTicketTypes = new ObservableCollection<ItemViewModel<PayoutTicketType?>>();
        }

        public ObservableCollection<ItemViewModel<PayoutTicketType?>> PayoutTicketTypes { get; }

        #region IEnableExportViewModel

        public bool EnableExport
        {
            get { return enableExport; }
            set { SetPropertyValue(ref enableExport, value); }
        }

        #endregion

        /// <summary>
        /// Goes through SetItems so the ticket-type list is filled along with the default rows.
        /// </summary>
        public void CreateDefaultItems()
        {
            SetItems(BLFixedPayoutTable.CreateDefaultItems());
        }

        private void AddPayoutTicketTypes()
        {
            // The dictionary entries are converted into PayoutTicketType keys paired with display
            // names.
            var types = new PayoutTicketTypeEnumConverter(sessionContext.Constants.PayoutTicketTypes).ConvertDictionary(sessionContext.Dictionaries.GetDictionary("DYID_PAYOUT_TICKET_TYPE"));
            PayoutTicketTypes.Clear();
            foreach (var keyValue in types)
            {
                PayoutTicketTypes.Add(new ItemViewModel<PayoutTicketType?>(keyValue.Key, keyValue.Value));
            }
            // Appending a null-keyed "not set" entry gives a missing ticket type a display name,
            // and pasting "not set" maps back to null.
            PayoutTicketTypes.Add(new ItemViewModel<PayoutTicketType?>(null, "not set"));
        }

        public void SetItems(BLBasePayoutTable payoutTable)
        {
            // A table that is not a BLFixedPayoutTable makes this cast throw InvalidCastException.
            var fixedPayoutStructure = (BLFixedPayoutTable)payoutTable;
            SetItems(fixedPayoutStructure.Items);
        }

        private void SetItems(IReadOnlyList<BLFixedPayoutTableRow> items)
        {
            AddPayoutTicketTypes();

            Items.Clear();

            foreach (FixedPayoutStructureItemViewModel item in CreateItems(items))
            {
                Items.Add(item);
            }
        }

        public BLBasePayoutTable SaveStructure(string name, BLBaseGUID structureId)
        {
            // The place order comes from the row order; the displayed Number is not saved.
            return new BLFixedPayoutTable(name, Items.Select(SaveItem).ToArray(), structureId);
        }

        private static IReadOnlyList<FixedPayoutStructureItemViewModel> CreateItems(IReadOnlyList<BLFixedPayoutTableRow> rows)
        {
            return rows.Select(CreateItem).ToArray();
        }

        /// <summary>
        /// A blank row has no ticket type and buy-in 0, so it fails validation until one of them is
        /// set.
        /// </summary>
        protected override FixedPayoutStructureItemViewModel CreateItem()
        {
            return new FixedPayoutStructureItemViewModel();
        }

        private static BLFixedPayoutTableRow SaveItem(FixedPayoutStructureItemViewModel itemViewModel)
        {
            return new BLFixedPayoutTableRow(itemViewModel.PayoutTicketType, itemViewModel.BuyIns);
        }

        private static FixedPayoutStructureItemViewModel CreateItem(BLFixedPayoutTableRow fixedPayoutTableRow)
        {
            return new FixedPayoutStructureItemViewModel
            {
                PayoutTicketType = fixedPayoutTableRow.TicketType,
                BuyIns = fixedPayoutTableRow.BuyIn
            };
        }

        /// <summary>
        /// Renumbers after the base step, so numbers follow list position, e.g. removing the second
        /// of three rows makes the former third row number 2.
        /// </summary>
        protected override void CheckCommands()
        {
            base.CheckCommands();
            UpdateItemNumbers();
        }

        protected override void DeleteSelectedItems()
        {
            // Rows are removed only when the user confirms; answering no leaves them unchanged.
            if (!dialogService.ShowQuestionMessage(Resources.QUESTION_DELETE_ROWS))
            {
                return;
            }
            base.DeleteSelectedItems();
        }

        private void UpdateItemNumbers()
        {
            int index = 1;
            foreach (FixedPayoutStructureItemViewModel item in Items)
            {
                item.Number = index++;
            }
        }

        public string GetPayoutTicketTypeName(PayoutTicketType? payoutTicketType)
        {
            // An unknown key gives null, while two entries sharing a key would make
            // SingleOrDefault throw.
            return PayoutTicketTypes.SingleOrDefault(itemViewModel => payoutTicketType == itemViewModel.Key)?.Value;
        }

        public PayoutTicketType? GetPayoutTicketType(string payoutTicketTypeName)
        {
            // Matching ignores case and surrounding whitespace; empty or whitespace-only text
            // returns null, as does a name with no match.
            payoutTicketTypeName = payoutTicketTypeName?.Trim().ToLower();
            if (string.IsNullOrEmpty(payoutTicketTypeName))
            {
                return null;
            }

            return PayoutTicketTypes.SingleOrDefault(itemViewModel => payoutTicketTypeName == itemViewModel.Value.ToLower())?.Key;
        }

        public WebDocPage DocPage => WebDocPages.DOCS_URL_TBD_LINK_159173_2;

        public bool ContainsItems => Items.Any();
    }
}
