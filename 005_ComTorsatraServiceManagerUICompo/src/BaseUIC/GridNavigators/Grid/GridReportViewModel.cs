/*
 * Base for report view models that show business objects in a grid backed by a DataTable.
 * ReportData builds the table and maps DataRows back to objects, and ReportGrid displays the table
 * and maps row handles to DataRows. GetObject chains these two lookups, and every row-based member
 * (selection, links, cell values) goes through it. Init must run before data is added, because it
 * formats the table the grid is initialised with.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid
{
    public abstract class GridReportViewModel : MultiObjectsReportViewModel
    {
        private readonly ReportData reportData;
        private readonly ReportGrid reportGrid;
        private List<int> selectedRows;

        protected GridReportViewModel(ReportData reportData, ReportGrid reportGrid) : base(reportData)
        {
            this.reportGrid = reportGrid;
            this.reportData = reportData;
           
            // The grid gets the report data while the view model is being built, so derived
            // constructors such as CardReportViewModel's can rely on it.
            reportGrid.SetReportData(reportData);
        }

        public override void ApplyData()
        {
            reportData.ApplyData();
        }

        /// <summary>
        /// The format table is prepared before the grid is initialised with reportData.DataTable,
        /// so the grid sees the final column layout.
        /// </summary>
        public override void Init()
        {
            reportData.InitFormatTable();
            reportGrid.Init(reportData.DataTable);
        }

        public override void AddData(IReadOnlyList<BLBase> objects)
        {
            reportData.AddObjects(objects);
            // The same DataTable is handed back to the grid after the objects are added, so the
            // grid redraws with the new rows.
            reportGrid.UpdateData(reportData.DataTable);
        }

        public override bool IsFilled => reportData.IsFillTable;

        public override void ClearData()
        {
            reportData.ClearData();
            // The grid gets null rather than an emptied table.
            reportGrid.UpdateData(null);
        }

        /// <summary>
        /// Unlike ClearData, this leaves the grid alone and only drops the saved row selection and
        /// resets the report data.
        /// </summary>
        public override void Clear()
        {
            selectedRows = null;
            reportData.Clear();
        }

        /// <summary>
        /// Resolves a row handle in two steps: grid handle to DataRow, then DataRow to business
        /// object. A null handle, or a handle with no DataRow, yields null instead of an exception.
        /// </summary>
        public BLBase GetObject(int? rowHandle)
        {
            if (rowHandle == null)
            {
                return null;
            }

            var dataRow = reportGrid.GetDataRow(rowHandle.Value);
            if (dataRow == null)
            {
                return null;
            }

            return reportData.GetObject(dataRow);
        }

        private void SetSelectedRows()
        {
            if (selectedRows == null || !selectedRows.Any())
            {
                return;
            }

            reportGrid.SelectedRows = selectedRows;
            selectedRows = null;
        }

        private void SaveSelectedRows()
        {
            var selectedRows = reportGrid.SelectedRows;
            if (selectedRows == null || !selectedRows.Any())
            {
                return;
            }
            this.selectedRows = selectedRows.ToList();
        }

        public override IReadOnlyList<BLBase> SelectedObjects
        {
            get
            {
                var rows = reportGrid.GetSelectedRows();
                if (rows == null)
                {
                    return new List<BLBase>();
                }

                // Handles that resolve to no object are dropped, so the list can be shorter than
                // the grid's selection.
                return rows.Select(rowHandle => GetObject(rowHandle)).Where(obj => obj != null).ToList();
            }
        }

        /// <summary>
        /// Walks row handles 0 to RowCount-1 and skips those without an object. For example, a
        /// RowCount of 5 with one handle lacking a DataRow gives 4 objects.
        /// </summary>
        public override IReadOnlyList<BLBase> GetObjects()
        {
            int rowHandleCount = reportGrid.RowCount;
            var objects = new List<BLBase>(rowHandleCount);
            for (int i = 0; i < rowHandleCount; i++)
            {
                var obj = GetObject(i);
                if (obj != null)
                {
                    objects.Add(obj);
                }
            }

            return objects;
        }

        public bool IsLinkField(string fieldName, int row)
        {
            var obj = GetObject(row);
            // The base IsLinkField overload is only consulted when both a field name and a row
            // object exist; otherwise the result is false.
            return fieldName != null && obj != null && IsLinkField(fieldName, obj);
        }

        public void OpenLink(string fieldName, int row)
        {
            OpenLink(fieldName, GetObject(row));
        }

        /// <summary>
        /// Only edits to the "Selection" column that carry a bool are forwarded; the row's object
        /// is resolved first so invalid handles are filtered out.
        /// </summary>
        public void OnCellValueChanging(string fieldName, int row, object value)
        {
            if (fieldName != "Selection")
            {
                return;
            }

            var obj = GetObject(row);
            // параметр row при разворачивании группы может равняться -2147483645
            // В это интерпретируется так columnManager.Columns[-2147483645] = null
            if (value is bool isChecked && obj != null)
            {
                OnChangeSelection(isChecked, obj);
            }
        }

        public object GetValue(string field, int row)
        {
            // The value is read through the field's PropDescWrapper from the row's business
            // object, not from the DataTable cell.
            PropDescWrapper propDescWrapper = GetPropDescWrapper(field);
            object obj = GetObject(row);
            return propDescWrapper.GetValue(obj);
        }
    }
}
