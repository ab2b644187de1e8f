/*
 * Holds what a WPF report grid binds to: one column per report descriptor, one ExpandoObject row
 * per report object, the selected rows and the summary settings. Init builds the columns, AddData
 * appends rows and raises DataAdded, ApplyData refreshes rows in place, and ClearData or Clear
 * empties them. The base class maps between rows and objects through CreateRow, FillRow and
 * GetReportObject. Every change to SelectedRows calls the base's OnAfterSelectedObject.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Dynamic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.TooItems;
using DevExpress.Data;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    /// <summary>
    /// A WPF grid report: columns from the report's properties, one row per object, the selected rows,
    /// the column summaries and the extra toolbar items.
    /// </summary>
    public class ReportGridViewModel : BaseReportGridViewModel, IActionsMenuReportViewModel
    {
        /// <summary>
        /// These start as empty dictionaries, so the getters return an empty map before any Set
        /// call; a Set call stores whatever it is given, null included.
        /// </summary>
        private IReadOnlyDictionary<string, SummaryItemType> totalSummaryItemTypes = new Dictionary<string, SummaryItemType>();
        private IReadOnlyDictionary<string, SummaryItemType> groupTotalSummaryItemTypes = new Dictionary<string, SummaryItemType>();

        public ReportGridViewModel(BaseReportData reportData)
            : base(reportData)
        {
            Columns = new ObservableCollection<ColumnViewModel>();
            Rows = new ObservableCollection<ExpandoObject>();
            SelectedRows = new ObservableCollection<ExpandoObject>();
            // Attached once here. SelectedRows is never replaced, so the handler stays attached,
            // and SelectedRows.Clear also raises it.
            SelectedRows.CollectionChanged += OnSelectedRowsChanged;
            ToolItems = new ObservableCollection<BaseToolItemViewModel>();
        }

        /// <summary>
        /// Raised after rows are added.
        /// </summary>
        public event Action DataAdded;

        /// <summary>
        /// A simple grid refits its columns after every data arrival, not only the first.
        /// </summary>
        public virtual bool IsSimple => false;

        public ObservableCollection<ColumnViewModel> Columns { get; }

        public ObservableCollection<ExpandoObject> Rows { get; }

        public ObservableCollection<ExpandoObject> SelectedRows { get; }

        public ObservableCollection<BaseToolItemViewModel> ToolItems { get; }

        /// <summary>
        /// Rows whose object GetReportObject cannot find are dropped, so the list can be shorter
        /// than SelectedRows.
        /// </summary>
        public override IReadOnlyList<BLBase> SelectedObjects => SelectedRows.Select(GetReportObject).Where(obj => obj != null).ToList();

        public override IReadOnlyList<BLBase> GetObjects()
        {
            return Rows.Select(GetReportObject).Where(obj => obj != null).ToList();
        }

        /// <summary>
        /// Creates a column per report property.
        /// </summary>
        public override void Init()
        {
            // Clearing first lets Init run again without doubling the columns; existing rows are
            // left untouched.
            Columns.Clear();
            foreach (var descriptor in ReportData.ReportDescriptors)
            {
                Columns.Add(new ColumnViewModel(descriptor, ReportData.GetPropertyDescriptor(descriptor.Name), ReportData.Servers, ReportData.FormatProvider));
            }
        }

        public override void AddData(IReadOnlyList<BLBase> objects)
        {
            foreach (var obj in objects)
            {
                // Rows are added one at a time, so bound grids get one Add notification per
                // object. DataAdded fires once after the whole batch, even for an empty list.
                Rows.Add(CreateRow(obj));
            }
            DataAdded?.Invoke();
        }

        public override bool IsFilled => Rows.Any();

        /// <summary>
        /// Writes the current values of each row's object into the row again.
        /// </summary>
        public override void ApplyData()
        {
            foreach (var row in Rows)
            {
                // Rows whose object is gone are skipped and keep their old values.
                var obj = GetReportObject(row);
                if (obj != null)
                {
                    FillRow(row, obj);
                }
            }
        }

        public override void ClearData()
        {
            // Clearing SelectedRows raises its CollectionChanged, so OnAfterSelectedObject runs
            // before the rows are removed.
            SelectedRows.Clear();
            Rows.Clear();
        }

        public override void Clear()
        {
            ClearData();
            Columns.Clear();
            // Unlike ClearData, Clear also drops the columns and empties ReportData.
            ReportData.Clear();
        }

        public void SetToolItems(IReadOnlyList<BaseToolItemViewModel> toolItems)
        {
            ToolItems.Clear();
            foreach (var toolItem in toolItems)
            {
                ToolItems.Add(toolItem);
            }
        }

        public IReadOnlyDictionary<string, SummaryItemType> GetTotalSummaryItemTypes()
        {
            return totalSummaryItemTypes;
        }

        public IReadOnlyDictionary<string, SummaryItemType> GetGroupTotalSummaryItemTypes()
        {
            return groupTotalSummaryItemTypes;
        }

        /// <summary>
        /// The total summary per field name; replaces the earlier ones.
        /// </summary>
        public void SetTotalSummaryItemTypes(IReadOnlyDictionary<string, SummaryItemType> summaryItemTypes)
        {
            totalSummaryItemTypes = summaryItemTypes;
            // The notified name is the getter method's name, so bindings listening for that name
            // re-read the summary types.
            OnPropertyChanged(nameof(GetTotalSummaryItemTypes));
        }

        public void SetGroupTotalSummaryItemTypes(IReadOnlyDictionary<string, SummaryItemType> summaryItemTypes)
        {
            groupTotalSummaryItemTypes = summaryItemTypes;
            OnPropertyChanged(nameof(GetGroupTotalSummaryItemTypes));
        }

        private void OnSelectedRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnAfterSelectedObject();
        }
    }
}
