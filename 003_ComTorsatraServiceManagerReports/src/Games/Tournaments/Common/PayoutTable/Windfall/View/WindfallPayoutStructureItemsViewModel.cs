/*
 * View model for the windfall payout grid. SetItems clears the rows and rebuilds row view models
 * from a BLWindfallPayoutTable, and SaveStructure builds a new table from the current rows with a
 * given name and id. The probability sum is checked again on every collection change and whenever
 * the grid reports an edit to a Probability cell. The result is kept in IncorrectProbabilitySum,
 * which drives a validation error. Deleting the selected rows asks for confirmation first;
 * deleting one row through DeleteItemCommand does not.
 */
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall.View
{
    class WindfallPayoutStructureItemsViewModel : MultiSelectionViewModel<WindfallPayoutStructureItemViewModel>,
        IPayoutStructureItemsViewModel, UIComponents.WPF.ToolBar.IEnableExportViewModel
    {
        private readonly DialogService dialogService;

        public WindfallPayoutStructureItemsViewModel(DialogService dialogService)
        {
            this.dialogService = dialogService;
            // Subscribing here means adds, removes and the Clear inside SetItems all recompute the
            // probability flag. Editing a row's Probability does not change the collection, which
            // is why the cell-value command also exists.
            Items.CollectionChanged += OnItemsChanged;

            DeleteItemCommand = new DevExpress.Mvvm.DelegateCommand<WindfallPayoutStructureItemViewModel>(DeleteItem);
            OnProbabilityChangedCommand =
                new DevExpress.Mvvm.DelegateCommand<DevExpress.Mvvm.Xpf.CellValueChangedArgs>(OnProbabilityChanged);
        }

        public DevExpress.Mvvm.ICommand<DevExpress.Mvvm.Xpf.CellValueChangedArgs> OnProbabilityChangedCommand { get; }

        public DevExpress.Mvvm.DelegateCommand<WindfallPayoutStructureItemViewModel> DeleteItemCommand { get; }

        private void DeleteItem(WindfallPayoutStructureItemViewModel item)
        {
            Items.Remove(item);
        }

        protected override void DeleteSelectedItems()
        {
            // If the user declines, no rows are removed.
            if (!dialogService.ShowQuestionMessage(Properties.Resources.QUESTION_DELETE_ROWS))
                return;
            base.DeleteSelectedItems();
        }

        protected override WindfallPayoutStructureItemViewModel CreateItem()
        {
            return new WindfallPayoutStructureItemViewModel();
        }

        /// <summary>
        /// Replaces every current row with the rows returned by
        /// BLWindfallPayoutTable.CreateDefaultItems.
        /// </summary>
        public void CreateDefaultItems()
        {
            SetItems(BLWindfallPayoutTable.CreateDefaultItems());
        }

        private void OnItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            ValidateProbabilitySum();
        }

        private void OnProbabilityChanged(DevExpress.Mvvm.Xpf.CellValueChangedArgs args)
        {
            // Only Probability edits trigger a recheck, because percent columns do not affect the
            // probability sum.
            if (args.FieldName == "Probability")
            {
                ValidateProbabilitySum();
            }
        }

        private void ValidateProbabilitySum()
        {
            // Uses an exact comparison, so rows of 50 and 49.5 (sum 99.5) set the flag. An empty
            // list sums to zero and also sets it.
            IncorrectProbabilitySum = Items.Sum(item => item.Probability) != 100;
        }

        public void SetItems(BLBasePayoutTable payoutTable)
        {
            // The cast throws InvalidCastException for any table that is not a
            // BLWindfallPayoutTable.
            var windfallPayoutTable = (BLWindfallPayoutTable) payoutTable;
            SetItems(windfallPayoutTable.Items);
        }

        private void SetItems(IReadOnlyList<WindfallPayoutTableRow> items)
        {
            // Clear and each Add raise CollectionChanged, so the sum is recomputed several times,
            // and the final check reflects the fully loaded rows.
            Items.Clear();
            foreach (var item in CreateItemViewModels(items))
            {
                Items.Add(item);
            }
        }

        public BLBasePayoutTable SaveStructure(string name, BizLogic.BLBaseGUID structureId)
        {
            // Rows are saved in grid order, and nothing here checks the validation state before
            // building the table.
            return new BLWindfallPayoutTable(name,
                Items.Select(CreateItemRow).ToList(),
                structureId);
        }

        private static IReadOnlyList<WindfallPayoutStructureItemViewModel> CreateItemViewModels(
            IReadOnlyList<WindfallPayoutTableRow> rows)
        {
            return rows.Select(CreateItem).ToList();
        }

        /// <summary>
        /// The object initializer goes through the property setters, so Total is recomputed as each
        /// percentage is assigned.
        /// </summary>
        private static WindfallPayoutStructureItemViewModel CreateItem(
            WindfallPayoutTableRow windfallPayoutTableRow)
        {
            return new WindfallPayoutStructureItemViewModel
            {
                PrizePool = windfallPayoutTableRow.PrizePool,
                Probability = windfallPayoutTableRow.Probability,

                FirstPlacePercents = windfallPayoutTableRow.FirstPlacePercents,
                SecondPlacePercents = windfallPayoutTableRow.SecondPlacePercents,
                ThirdPlacePercents = windfallPayoutTableRow.ThirdPlacePercents
            };
        }

        private static WindfallPayoutTableRow CreateItemRow(WindfallPayoutStructureItemViewModel itemViewModel)
        {
            return new WindfallPayoutTableRow(
                itemViewModel.PrizePool,
                itemViewModel.Probability,
                itemViewModel.FirstPlacePercents,
                itemViewModel.SecondPlacePercents,
                itemViewModel.ThirdPlacePercents);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(IncorrectProbabilitySum) && IncorrectProbabilitySum)
            {
                // When there are no rows, the flag is still true because the sum is zero, but no
                // error is shown.
                if (!this.ContainsItems)
                    yield break;

                yield return new ValidationError("Total probability must be equal to 100%", false);
            }
        }

        public WebDocPage DocPage => WebDocPages.DOCS_URL_TBD_LINK_159173_3;

        public bool ContainsItems => Items.Any();

        /// <summary>
        /// These explicit interface members expose the base class commands under the names
        /// IPayoutStructureItemsViewModel expects.
        /// </summary>
        DevExpress.Mvvm.DelegateCommand IPayoutStructureItemsViewModel.InsertItemCommand => InsertItemCommand;

        DevExpress.Mvvm.DelegateCommand IPayoutStructureItemsViewModel.DeleteSelectedItemsCommand =>
            DeleteSelectedItemsCommand;

        private bool incorrectProbabilitySum;

        public bool IncorrectProbabilitySum
        {
            get => incorrectProbabilitySum;
            set => SetPropertyValue(ref incorrectProbabilitySum, value);
        }

        private bool enableExport;

        public bool EnableExport
        {
            get => enableExport;
            set => SetPropertyValue(ref enableExport, value);
        }
    }
}
