/*
 * Drives an editable payout grid. Each column after the first stands for a players range, each row
 * after the first stands for a places range, and each cell holds a payout percent. Two
 * linked-range view models own the column and row lists, and their CollectionChanged handlers copy
 * them into Columns and Items, shifted by one slot for the leading column and the header row. The
 * header row stores every players column's range, and a cell is editable only when its places
 * range fits under the column's lower player bound. Grid commands supply unbound cell values,
 * per-column totals that must reach 100, and cell validation, and tables load from and save to
 * BLFloatPayoutTable.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Xpf;
    using DevExpress.Xpf.Data;
    using DevExpress.Xpf.Grid;
    using Helpers;
    using Properties;
    using BizLogic;
    using BizLogic.LinkedRanges;
    using UIComponents.WPF;
    using UIComponents.WPF.LinkedRanges;
    using UIComponents.WPF.LinkedRanges.MinInfinity;
    using UIComponents.WPF.LinkedRanges.MinOptional;
    using UIComponents.WPF.ToolBar;
    using UIComponents.WPF.Validation;
    using PayoutTable.View;
    using ValidationError = UIComponents.WPF.Validation.ValidationError;

    /// <summary>
    /// Items holds the header row at index 0 followed by every places row, and Columns holds the
    /// leading column from Init followed by every players column. Grid source indexes and
    /// collection indexes are therefore offset by one throughout this class.
    /// </summary>
    internal class FloatPayoutStructureViewModel : BaseValidateViewModel, IPayoutStructureItemsViewModel, IEnableExportViewModel {

        /// <summary>
        /// The single header row, shared by Items and HeaderItems, whose cells hold the LinkedRange
        /// of each players column keyed by column name. It is null after Clear until Init runs
        /// again, and the players Add handler writes to it without a null check, so Init must run
        /// before any column is added.
        /// </summary>
        private FloatPayoutStructureItemViewModel headerItemViewModel;
        private bool enableExport;
        /// <summary>
        /// Players columns keyed by Name, each subscribed to OnColumnViewModelPropertyChanged.
        /// Dictionary.Add throws on a repeated name, so column names must be unique. Unbound-data
        /// and validation code use this map to tell players columns from the leading column.
        /// </summary>
        private readonly IDictionary<string, FloatPayoutStructureColumnViewModel> playersRangesColumnViewModels;

        /// <summary>
        /// The handlers are attached before the output collections exist, which works because they
        /// run only when a range list changes later.
        /// </summary>
        public FloatPayoutStructureViewModel(DialogService dialogService) {

            this.PlayersRangesViewModel = new PlayersRangesViewModel(dialogService);
            this.PlayersRangesViewModel.Items.CollectionChanged += this.OnPlayersRangesCollectionChanged;
            this.PlacesRangesViewModel = new PlacesRangesViewModel(dialogService);
            this.PlacesRangesViewModel.Items.CollectionChanged += this.OnPlacesRangesCollectionChanged;

            this.Items = new ObservableCollection<FloatPayoutStructureItemViewModel>();
            this.Columns = new ObservableCollection<FloatPayoutStructureColumnViewModel>();
            this.HeaderItems = new ObservableCollection<FloatPayoutStructureItemViewModel>();
            this.TotalSummaryItems = new ObservableCollection<FloatPayoutStructureSummaryItemViewModel>();

            // The grid binds these commands for custom totals, per-cell validation and unbound
            // cell values. Each one dispatches to a private handler below.
            this.CustomSummaryCommand = new DelegateCommand<RowSummaryArgs>(this.OnCustomSummaryCommand);
            this.ValidateCellCommand = new DelegateCommand<RowCellValidationArgs>(this.ValidateCell);
            this.CustomUnboundColumnDataCommand = new DelegateCommand<UnboundColumnRowArgs>(this.OnCustomUnboundColumnData);

            this.playersRangesColumnViewModels = new Dictionary<string, FloatPayoutStructureColumnViewModel>();
        }

        /// <summary>
        /// Insert and delete in the toolbar act on places rows, not on players columns.
        /// </summary>
        public DelegateCommand InsertItemCommand => this.PlacesRangesViewModel.InsertItemCommand;

        public DelegateCommand DeleteSelectedItemsCommand => this.PlacesRangesViewModel.DeleteSelectedItemsCommand;

        public PlayersRangesViewModel PlayersRangesViewModel { get; }

        public PlacesRangesViewModel PlacesRangesViewModel { get; }

        public ICommand CustomUnboundColumnDataCommand { get; }

        public ICommand CustomSummaryCommand { get; }

        public ICommand ValidateCellCommand { get; }

        public ObservableCollection<FloatPayoutStructureItemViewModel> Items { get; }

        public ObservableCollection<FloatPayoutStructureColumnViewModel> Columns { get; }

        public ObservableCollection<FloatPayoutStructureSummaryItemViewModel> TotalSummaryItems { get; }

        public ObservableCollection<FloatPayoutStructureItemViewModel> HeaderItems { get; }

        private ObservableCollection<FloatPayoutStructureColumnViewModel> PlayersRangeItems => this.PlayersRangesViewModel.Items;

        private ObservableCollection<FloatPayoutStructureItemViewModel> PlacesRangeItems => this.PlacesRangesViewModel.Items;

        public bool EnableExport {
            get => this.enableExport;
            set => this.SetPropertyValue(ref this.enableExport, value);
        }

        /// <summary>
        /// Adds the leading column, built with false unlike players columns, and the header row at
        /// Items index 0. Every later row insert uses index + 1 because of this row.
        /// </summary>
        private void Init() {
            const bool isHeader = false;
            this.Columns.Add(new FloatPayoutStructureColumnViewModel(isHeader));
            this.headerItemViewModel = new FloatPayoutStructureItemViewModel(true);
            this.HeaderItems.Add(this.headerItemViewModel);
            this.Items.Add(this.headerItemViewModel);
        }

        /// <summary>
        /// Clearing PlayersRangeItems raises Reset, which unsubscribes the old columns and drops
        /// their header values and summaries. Each added column then passes through the Add
        /// handler, which rebuilds Columns, the header cells and the summary items.
        /// </summary>
        public void SetColumns(IReadOnlyList<FloatPayoutStructureColumnViewModel> columns) {
            this.PlayersRangeItems.Clear();
            this.Columns.Clear();
            this.Init();
            foreach (FloatPayoutStructureColumnViewModel columnViewModel in columns) {
                this.PlayersRangeItems.Add(columnViewModel);
            }
        }

        /// <summary>
        /// Each row goes through OnPlacesRangesCollectionChanged, which seeds its percents and
        /// mirrors it into Items.
        /// </summary>
        public void SetItems(IReadOnlyList<FloatPayoutStructureItemViewModel> items) {
            foreach (FloatPayoutStructureItemViewModel itemViewModel in items) {
                this.PlacesRangeItems.Add(itemViewModel);
            }
        }

        /// <summary>
        /// Players columns are cleared first so the Reset handler can still remove their values
        /// from the header row before the header reference is nulled.
        /// </summary>
        public void Clear() {
            this.PlayersRangeItems.Clear();
            this.Columns.Clear();
            this.headerItemViewModel = null;
            this.HeaderItems.Clear();
            this.PlacesRangeItems.Clear();
            this.Items.Clear();
        }

        /// <summary>
        /// Only the first element of NewItems or OldItems is read, so each Add or Remove is handled
        /// as a single column. Actions other than Add, Reset and Remove change nothing here.
        /// </summary>
        private void OnPlayersRangesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

            if (e.Action == NotifyCollectionChangedAction.Add) {

                // Players columns are renumbered from 1 on every insert, so VisibleIndex follows
                // their current order after the leading column.
                int viewIndex = 1;
                foreach (FloatPayoutStructureColumnViewModel column in this.PlayersRangeItems) {
                    column.VisibleIndex = viewIndex++;
                }

                var columnViewModel = (FloatPayoutStructureColumnViewModel)e.NewItems[0];
                string columnName = columnViewModel.Name;

                foreach (FloatPayoutStructureItemViewModel item in this.PlacesRangeItems) {
                    SetDefaultPercents(item, columnName);
                }

                columnViewModel.PropertyChanged += this.OnColumnViewModelPropertyChanged;
                this.playersRangesColumnViewModels.Add(columnName, columnViewModel);

                // The new column sits at e.NewStartingIndex in the players list and at one past
                // that in Columns. For example, inserting at players index 0 places it at Columns
                // index 1, right after the leading column.
                int index = e.NewStartingIndex;
                if (index == this.PlayersRangeItems.Count - 1) {
                    this.Columns.Add(columnViewModel);
                } else {
                    this.Columns.Insert(index + 1, columnViewModel);
                }

                this.TotalSummaryItems.Add(new FloatPayoutStructureSummaryItemViewModel(columnName));
                // Writes the new column's range into the header row so the grid's first row shows
                // it.
                this.SetColumnValue(columnName, columnViewModel.Range);
            }

            if (e.Action == NotifyCollectionChangedAction.Reset) {
                // The handler cannot read the old columns from a cleared collection, so it walks
                // the name map to unsubscribe them and remove their header cells.
                foreach (FloatPayoutStructureColumnViewModel oldColumn in this.playersRangesColumnViewModels.Values) {
                    oldColumn.PropertyChanged -= this.OnColumnViewModelPropertyChanged;
                    this.headerItemViewModel?.RemoveValue(oldColumn.Name);
                }

                this.playersRangesColumnViewModels.Clear();
                this.TotalSummaryItems.Clear();
            }

            if (e.Action == NotifyCollectionChangedAction.Remove) {
                var columnViewModel = (FloatPayoutStructureColumnViewModel)e.OldItems[0];
                columnViewModel.PropertyChanged -= this.OnColumnViewModelPropertyChanged;
                string columnName = columnViewModel.Name;

                this.playersRangesColumnViewModels.Remove(columnName);

                FloatPayoutStructureSummaryItemViewModel summaryItem = this.FindTotalSummaryItem(columnName);
                if (summaryItem != null) {
                    this.TotalSummaryItems.Remove(summaryItem);
                }

                this.Columns.Remove(columnViewModel);
                this.headerItemViewModel.RemoveValue(columnName);
            }
        }

        /// <summary>
        /// Runs when any players column's Range changes.
        /// </summary>
        private void OnColumnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
            const string rangePropertyName = nameof(FloatPayoutStructureColumnViewModel.Range);
            if (e.PropertyName != rangePropertyName) {
                return;
            }

            // Every column's range is copied into the header row, not only the sender's.
            foreach (FloatPayoutStructureColumnViewModel columnViewModel in this.PlayersRangeItems) {
                this.SetColumnValue(columnViewModel.Name, columnViewModel.Range);
            }

            var column = (FloatPayoutStructureColumnViewModel)sender;

            // Only the changed column's cells are recomputed. Rows that still fit under its lower
            // bound get default percents, and the rest are set to null.
            foreach (FloatPayoutStructureItemViewModel item in this.PlacesRangeItems) {
                string columnName = column.Name;

                if (IsPercentsEnabled(column, item)) {
                    SetDefaultPercents(item, columnName);
                } else {
                    SetDisabledPercents(item, columnName);
                }
            }
        }

        /// <summary>
        /// SingleOrDefault throws if two summary items share a name, so names must stay unique,
        /// which the name map also requires.
        /// </summary>
        private FloatPayoutStructureSummaryItemViewModel FindTotalSummaryItem(string name) {
            return this.TotalSummaryItems.SingleOrDefault(item => item.Name == name);
        }
        
        /// <summary>
        /// Rows are mirrored into Items at one past their places index because of the header row.
        /// Only single-row Add and Remove are acted on.
        /// </summary>
        private void OnPlacesRangesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action == NotifyCollectionChangedAction.Add) {
                var item = (FloatPayoutStructureItemViewModel)e.NewItems[0];

                // Seeds the new row with default percents for every existing players column before
                // it reaches the grid.
                foreach (FloatPayoutStructureColumnViewModel column in this.PlayersRangeItems) {
                    SetDefaultPercents(item, column.Name);
                }

                item.PropertyChanged += this.OnItemViewModelPropertyChanged;

                int index = e.NewStartingIndex;
                if (index == this.PlacesRangeItems.Count - 1) {
                    this.Items.Add(item);
                } else {
                    this.Items.Insert(index + 1, item);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove) {
                var item = (FloatPayoutStructureItemViewModel)e.OldItems[0];
                item.PropertyChanged -= this.OnItemViewModelPropertyChanged;
                this.Items.Remove(item);
            }
        }

        /// <summary>
        /// When a row's places range changes, each column's cell is re-enabled with default
        /// percents or disabled to null.
        /// </summary>
        private void OnItemViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
            const string rangePropertyName = nameof(FloatPayoutStructureItemViewModel.Range);
            if (e.PropertyName != rangePropertyName) {
                return;
            }

            var item = (FloatPayoutStructureItemViewModel)sender;
            
            foreach (FloatPayoutStructureColumnViewModel column in this.PlayersRangeItems) {
                string columnName = column.Name;
                
                if (IsPercentsEnabled(column, item)) {
                    SetDefaultPercents(item, columnName);
                } else {
                    object value = item.GetValue(columnName);
                    SetDisabledPercents(item, columnName);

                    // A summary is refreshed only when disabling wiped out a real non-zero
                    // percent, because a null or zero cell left the column total unchanged.
                    if (value != null && !value.Equals(0m)) {
                        this.RefreshSummaryItems(columnName);
                    }
                }
            }
        }

        /// <summary>
        /// Totals are built in three phases. Start resets the total to 0, Calculate adds each row's
        /// percent weighted by how many places the row covers, and Finalize flags the column when
        /// the sum is not exactly 100.
        /// </summary>
        private void OnCustomSummaryCommand(RowSummaryArgs args) {
            if (args.SummaryProcess == SummaryProcess.Start) {
                args.TotalValue = 0m;
                return;
            }

            if (args.SummaryProcess == SummaryProcess.Calculate) {
                object value = args.FieldValue;

                // Null, strings and values that are not IConvertible, such as whatever the header
                // row holds, add nothing to the total.
                if (value is string || !(value is IConvertible)) {
                    return;
                }

                decimal percents = Convert.ToDecimal(value);
                LinkedRange range = ((FloatPayoutStructureItemViewModel)args.Item).Range;
                // The row covers To - From + 1 places. For example, places 4 to 6 at 5 percent
                // give count 3 and add 15. A missing To counts as 0.
                int count = range != null ? (int)range.To.GetValueOrDefault() - (int)range.From + 1 : 0;

                decimal totalValue = (decimal)args.TotalValue;

                totalValue += percents * count;
                args.TotalValue = totalValue;
            }

            if (args.SummaryProcess == SummaryProcess.Finalize) {
                string playersRangeName = ((SummaryDefinition)args.SummaryItem).PropertyName;
                FloatPayoutStructureColumnViewModel columnViewModel = this.FindColumnViewModel(playersRangeName);
                if (columnViewModel != null) {
                    decimal percentsSum = (decimal)args.TotalValue;

                    const decimal exactTotalPercentMargin = 100m;
                    // Example: place 1 at 50, place 2 at 30 and places 3 to 4 at 10 sum to 50 + 30
                    // + 20 = 100, which is valid. Items always contains the header after Init, so
                    // the Any check only passes over the empty state after Clear.
                    columnViewModel.InvalidPercentsSum = this.Items.Any() && percentsSum != exactTotalPercentMargin;
                }
            }
        }

        /// <summary>
        /// Replaces the column's summary item with a new one of the same name, so TotalSummaryItems
        /// raises a remove and an add for that column. A column without a summary item is left
        /// alone.
        /// </summary>
        private void RefreshSummaryItems(string name) {
            FloatPayoutStructureSummaryItemViewModel summaryItem = this.FindTotalSummaryItem(name);
            if (summaryItem == null) {
                return;
            }

            this.TotalSummaryItems.Remove(summaryItem);
            this.TotalSummaryItems.Add(new FloatPayoutStructureSummaryItemViewModel(name));
        }
        
        private FloatPayoutStructureColumnViewModel FindColumnViewModel(string name) {
            return this.Columns.SingleOrDefault(item => item.Name == name);
        }

        /// <summary>
        /// SourceIndex indexes Items directly, so 0 is the header row. Reads return the stored cell
        /// value for any column, while writes are accepted only for players columns.
        /// </summary>
        private void OnCustomUnboundColumnData(UnboundColumnRowArgs e) {
            string columnName = e.FieldName;
            FloatPayoutStructureItemViewModel itemViewModel = this.Items[e.SourceIndex];
            if (e.IsGetData) {
                e.Value = itemViewModel.GetValue(columnName);
            }

            if (e.IsSetData == false) {
                return;
            }

            if (this.playersRangesColumnViewModels.TryGetValue(columnName, out FloatPayoutStructureColumnViewModel columnViewModel) == false) {
                return;
            }

            object newValue = e.Value;

            // In the header row the edited value is the column's LinkedRange. Assigning it raises
            // Range change handling here, and only a range that passes ValidateRange is passed on
            // to the players list's validation command.
            if (itemViewModel == this.headerItemViewModel) {

                var range = (LinkedRange)newValue;

                columnViewModel.Range = range;
                
                if (columnViewModel.ValidateRange()) {
                    this.PlayersRangesViewModel.RangeItemValidatedCommand.Execute(columnViewModel);
                }

            } else {
                // A write to a cell whose row does not fit the column is discarded, and the cell
                // is reset to null.
                if (IsPercentsEnabled(columnViewModel, itemViewModel)) {
                    itemViewModel.SetPercents(columnName, Convert.ToDecimal(newValue));
                } else {
                    SetDisabledPercents(itemViewModel, columnName);
                }
            }
        }

        public void CreateDefaultItems() {
            this.SetItems(BLFloatPayoutTable.GetDefaultColumns());
        }

        /// <summary>
        /// Throws InvalidCastException when the table is not a BLFloatPayoutTable.
        /// </summary>
        public void SetItems(BLBasePayoutTable payoutTable) {
            var floatPayoutTable = (BLFloatPayoutTable)payoutTable;
            this.SetItems(floatPayoutTable.Columns);
        }

        /// <summary>
        /// Clear and then Init run first, so the header row exists before the players columns are
        /// added. The rows are added only after all columns exist, so each row's Add handling sees
        /// the full column set.
        /// </summary>
        private void SetItems(IReadOnlyList<FloatPayoutStructureColumn> columns) {
            this.Clear();
            this.Init();

            foreach (FloatPayoutStructureItemViewModel rangeItemViewModel in this.GetItemViewModels(columns)) {
                this.PlacesRangeItems.Add(rangeItemViewModel);
            }
        }
        
        /// <summary>
        /// Each business column becomes one players column, added at once so the Add handler wires
        /// it up. Its percents are spread over the rows, and one row is created per distinct places
        /// range, as matched by the dictionary's key equality, and shared by every column that pays
        /// that range.
        /// </summary>
        private IReadOnlyList<FloatPayoutStructureItemViewModel> GetItemViewModels(IReadOnlyList<FloatPayoutStructureColumn> columns) {
            var placesRangeDictionary = new Dictionary<BLIntRangeFilter, FloatPayoutStructureItemViewModel>();

            foreach (FloatPayoutStructureColumn column in columns) {

                LinkedRange playersRange = ConvertRange(column.PlayersRange);
                var columnViewModel = new FloatPayoutStructureColumnViewModel(isPlayersRange: true) { Range = playersRange };
                this.PlayersRangeItems.Add(columnViewModel);

                foreach (KeyValuePair<BLIntRangeFilter, decimal> payoutPercent in column.PayoutPercents) {
                    BLIntRangeFilter placesRange = payoutPercent.Key;

                    if (placesRangeDictionary.TryGetValue(placesRange, out FloatPayoutStructureItemViewModel itemViewModel) == false) {
                        itemViewModel = new FloatPayoutStructureItemViewModel(isHeader: false) { Range = ConvertRange(placesRange) };
                        placesRangeDictionary.Add(placesRange, itemViewModel);
                    }

                    decimal percents = payoutPercent.Value;
                    itemViewModel.SetPercents(columnViewModel.Name, percents);
                }
            }

            return placesRangeDictionary.Values.ToList();
        }

        /// <summary>
        /// Turns the grid back into business columns. For each players column, the places ranges
        /// and percents of its non-null cells are gathered into two lists in step, so index i of
        /// one pairs with index i of the other. Disabled cells hold null and are left out.
        /// </summary>
        private IReadOnlyList<FloatPayoutStructureColumn> GetColumns() {
            var columns = new List<FloatPayoutStructureColumn>();
            foreach (FloatPayoutStructureColumnViewModel columnViewModel in this.PlayersRangeItems) {
                var playersRange = ConvertRangeViewModel(columnViewModel.Range);
                var placesRangeFilters = new List<BLIntRangeFilter>();
                var payoutPercents = new List<decimal>();

                foreach (FloatPayoutStructureItemViewModel itemViewModel in this.PlacesRangeItems) {
                    object percentsModel = itemViewModel.GetValue(columnViewModel.Name);
                    if (percentsModel == null) {
                        continue;
                    }

                    var placesRangeFilter = ConvertRangeViewModel(itemViewModel.Range);
                    placesRangeFilters.Add(placesRangeFilter);
                    
                    decimal percents = Convert.ToDecimal(percentsModel);
                    payoutPercents.Add(percents);
                }

                var column = new FloatPayoutStructureColumn(playersRange, placesRangeFilters, payoutPercents);
                columns.Add(column);
            }

            return columns;
        }
        
        /// <summary>
        /// Reads the current grid state into a new BLFloatPayoutTable under the given name and id.
        /// </summary>
        public BLBasePayoutTable SaveStructure(string name, BLBaseGUID structureId) {
            var columns = this.GetColumns();
            return new BLFloatPayoutTable(name, columns, structureId);
        }

        /// <summary>
        /// Passes default as the percent, so the item decides what a fresh enabled cell holds.
        /// </summary>
        private static void SetDefaultPercents(FloatPayoutStructureItemViewModel itemViewModel, string name) {
            itemViewModel.SetDefaultPercents(name, default);
        }

        /// <summary>
        /// A null percent marks the cell as disabled. GetColumns skips such cells, the gap check
        /// stops at them, and summaries ignore them.
        /// </summary>
        private static void SetDisabledPercents(FloatPayoutStructureItemViewModel itemViewModel, string name) {
            itemViewModel.SetPercents(name, null);
        }

        private void SetColumnValue(string name, LinkedRange value) {
            this.headerItemViewModel.SetRange(name, value);
        }

        /// <summary>
        /// A cell is enabled only when the whole places range lies at or below the column's lowest
        /// player count. With players From 10, places 1 to 3 pass and places 9 to 12 fail. A row
        /// with no To also fails, because the lifted comparison with null is false.
        /// </summary>
        public static bool IsPercentsEnabled(FloatPayoutStructureColumnViewModel column, FloatPayoutStructureItemViewModel item) {
            LinkedRange columnRange = column?.Range;
            LinkedRange itemRange = item?.Range;

            if (columnRange == null || itemRange == null) {
                return false;
            }

            return itemRange.From <= columnRange.From && itemRange.To <= columnRange.From;
        }

        /// <summary>
        /// A negative business To stands for an open upper end and becomes null, and a missing From
        /// becomes 0. For example, (5, -1) maps to LinkedRange(5, null).
        /// </summary>
        private static LinkedRange ConvertRange(BLIntRangeFilter range) {
            int? to = range.To >= 0 ? range.To : default(int?);
            int? from = range.From;

            return new LinkedRange(from ?? 0, to);
        }

        /// <summary>
        /// This is the inverse of ConvertRange. Decimal bounds are truncated to int, and a null To
        /// is written as -1. For example, LinkedRange(5, null) maps to BLIntRangeFilter(5, -1,
        /// false).
        /// </summary>
        private static BLIntRangeFilter ConvertRangeViewModel(LinkedRange playersRange) {
            var from = (int)playersRange.From;
            decimal? _to = playersRange.To;
            int? to = _to != null ? (int)_to.GetValueOrDefault() : default(int?);

            return new BLIntRangeFilter(from, to ?? -1, false);
        }

        public WebDocPage DocPage => WebDocPages.DOCS_URL_TBD_LINK_159173_1;

        /// <summary>
        /// This is true after Init even with no places rows, because the header row is counted.
        /// </summary>
        public bool ContainsItems => this.Items.Any();

        /// <summary>
        /// Validates only players columns. Row 0 is checked as a range, and other rows are checked
        /// as percents.
        /// </summary>
        private void ValidateCell(RowCellValidationArgs args) {

            if (this.playersRangesColumnViewModels.TryGetValue(args.FieldName,
                        out FloatPayoutStructureColumnViewModel columnViewModel) == false) {
                return;
            }

            int itemIndex = args.SourceIndex;
            // A header-row edit is a players range, so the column's own range validation decides,
            // and its first error is reported as critical.
            if (itemIndex == 0) {
                if (columnViewModel.ValidateRange() == false) {
                    IReadOnlyList<ValidationError> errors = columnViewModel.GetRangeErrors();
                    args.Result = new ValidationErrorInfo(errors.First().ErrorContent.ToString(), ValidationErrorType.Critical);
                }
                return;
            }

            object percents = args.NewValue;

            LinkedRange playersRange = columnViewModel.Range;
            if (percents == null || playersRange == null) {
                return;
            }

            // itemIndex - 1 converts the grid row to the places list index. The new value is
            // passed in directly because it has not been stored yet.
            if (this.ValidateHollowInPercentsForPlayersRange(percents, args.FieldName, itemIndex - 1) == false) {
                args.Result = new ValidationErrorInfo(Resources.VALUE_MUST_BE_POSITIVE,
                    ValidationErrorType.Critical);
                return;
            }

            // The warning threshold is 100 divided by the column's lowest player count, rounded to
            // two places. For example, From 8 gives 12.5, so entering 10 warns and entering 0 does
            // not.
            decimal minPercent = Math.Round(100m / playersRange.From, 2);
            var payoutPercents = Convert.ToDecimal(args.NewValue);

            if (payoutPercents > 0m && payoutPercents < minPercent) {
                args.Result = new ValidationErrorInfo("Note: The prize is lower than player buy-in",
                    ValidationErrorType.Warning);
            }
        }

        /// <summary>
        /// Returns true unless a zero percent at index sits above a non-zero percent in the same
        /// column. Non-zero values and the last row pass at once.
        /// </summary>
        private bool ValidateHollowInPercentsForPlayersRange(object percents, string fieldName, int index) {
            const bool noValidation = true;
            int count = this.PlacesRangeItems.Count;
            if (Equals(percents, decimal.Zero) == false || index == count - 1) {
                return noValidation;
            }

            // Scanning starts below the edited row and moves down. A null cell ends the scan because
            // later rows are disabled for this column. Any non-zero value below the zero means a
            // gap, and the check fails.
            for (int i = index + 1; i < count; i++) {
                FloatPayoutStructureItemViewModel itemViewModel = this.PlacesRangeItems[i];
                object value = itemViewModel.GetValue(fieldName);

                if (value == null) {
                    return noValidation;
                }

                decimal validValue = Convert.ToDecimal(value);
                if (validValue != 0) {
                    return false; // validation
                }
            }

            return noValidation;
        }

        /// <summary>
        /// Runs the base checks first and then repeats the gap check over every stored cell of each
        /// players column. It stops at the first failure.
        /// </summary>
        public override bool Validate() {

            if (base.Validate() == false) {
                return false;
            }

            foreach (string playerRange in this.playersRangesColumnViewModels.Keys) {

                int itemIndex = 0;

                foreach (FloatPayoutStructureItemViewModel rangeItemViewModel in this.PlacesRangeItems) {
                    object value = rangeItemViewModel.GetValue(playerRange);
                    if (this.ValidateHollowInPercentsForPlayersRange(value, playerRange, itemIndex) == false) {
                        return false;
                    }

                    ++itemIndex;
                }
            }

            return true;
        }
    }
    
    /// <summary>
    /// Chooses the cell template for the places column. The header row gets HeaderTemplate and
    /// every other row gets RangesTemplate. A cell whose row is not a
    /// FloatPayoutStructureItemViewModel throws on the cast.
    /// </summary>
    public class PlacesRangeCellTemplateSelector : DataTemplateSelector {
        public DataTemplate RangesTemplate { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {

            var gridCellData = item as GridCellData;
            if (gridCellData == null) {
                return null;
            }

            var rangeItemViewModel = (FloatPayoutStructureItemViewModel)gridCellData.Row;
            if (rangeItemViewModel == null) {
                return null;
            }

            return rangeItemViewModel.IsHeader == false ? this.RangesTemplate : this.HeaderTemplate;
        }
    }
    
    /// <summary>
    /// Owns the places rows. Its Items collection is the one the main view model observes and
    /// mirrors into the grid.
    /// </summary>
    public class PlacesRangesViewModel : MinOptionalLinkedRangesViewModel<FloatPayoutStructureItemViewModel> {

        private readonly DialogService dialogService;

        public PlacesRangesViewModel(DialogService dialogService) : base(1m, 0) {
            this.dialogService = dialogService;
        }

        protected override FloatPayoutStructureItemViewModel CreateItem() {
            const bool isHeader = false;
            return new FloatPayoutStructureItemViewModel(isHeader);
        }

        /// <summary>
        /// Rows are deleted only after the user confirms in a dialog.
        /// </summary>
        protected override void DeleteSelectedItems() {
            if (this.dialogService.ShowQuestionMessage(Resources.QUESTION_DELETE_ROWS) == false) {
                return;
            }

            base.DeleteSelectedItems();
        }

        /// <summary>
        /// Range changes are passed to the base class only for rows still in the list that have a
        /// range.
        /// </summary>
        protected override void OnRangeChanged(FloatPayoutStructureItemViewModel rangeItemViewModel) {
            if (this.Items.Contains(rangeItemViewModel) == false) {
                return;
            }

            if (rangeItemViewModel.Range == null) {
                return;
            }

            base.OnRangeChanged(rangeItemViewModel);
        }
    }
    
    /// <summary>
    /// Keeps the base converter and changes only its infinity text, to a plus sign.
    /// </summary>
    public class PlayersRangeConverter : MinInfinityLinkedRangeConverter {
        public PlayersRangeConverter() {
            this.InfinityText = "+";
        }
    }

    /// <summary>
    /// Owns the players columns observed by the main view model. It uses the same dialog
    /// confirmation and range-change filtering as the places list.
    /// </summary>
    internal class PlayersRangesViewModel : MinInfinityLinkedRangesViewModel<FloatPayoutStructureColumnViewModel> {
        private readonly DialogService dialogService;
        public PlayersRangesViewModel(DialogService dialogService) : base(2, 0) {
            this.dialogService = dialogService;
        }

        /// <summary>
        /// New columns are built with true, like those loaded by GetItemViewModels, unlike the
        /// leading column created by Init.
        /// </summary>
        protected override FloatPayoutStructureColumnViewModel CreateItem() {
            const bool isHeader = true;
            return new FloatPayoutStructureColumnViewModel(isHeader);
        }

        protected override void DeleteSelectedItems() {
            if (this.dialogService.ShowQuestionMessage(Resources.QUESTION_DELETE_COLUMNS) == false) {
                return;
            }

            base.DeleteSelectedItems();
        }

        protected override void OnRangeChanged(FloatPayoutStructureColumnViewModel columnViewModel) {
            if (this.Items.Contains(columnViewModel) == false) {
                return;
            }

            if (columnViewModel.Range == null) {
                return;
            }

            base.OnRangeChanged(columnViewModel);
        }
    }
}
