using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid
{
    /// <summary>
    /// The WinForms grid of a grid report: it shows ReportData's table, with the property captions as
    /// headers and the object column hidden. Row handles are row indexes.
    /// </summary>
    public class ReportGrid : BaseInvokeControl
    {
        private readonly DataGridView dataGridView;
        private ReportData reportData;

        public ReportGrid()
        {
            dataGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = true
            };
            dataGridView.DataBindingComplete += OnDataBindingComplete;
            Controls.Add(dataGridView);
        }

        protected DataGridView DataGridView => dataGridView;

        public void SetReportData(ReportData reportData)
        {
            this.reportData = reportData;
        }

        public void Init(DataTable dataTable)
        {
            dataGridView.DataSource = dataTable;
        }

        /// <summary>
        /// Shows the table; null empties the grid.
        /// </summary>
        public void UpdateData(DataTable dataTable)
        {
            dataGridView.DataSource = null;
            dataGridView.DataSource = dataTable;
        }

        public int RowCount => dataGridView.Rows.Count;

        /// <summary>
        /// The data row behind a row handle; null for a handle outside the grid.
        /// </summary>
        public DataRow GetDataRow(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= dataGridView.Rows.Count)
            {
                return null;
            }

            return (dataGridView.Rows[rowHandle].DataBoundItem as DataRowView)?.Row;
        }

        /// <summary>
        /// The handles of the selected rows in ascending order.
        /// </summary>
        public IReadOnlyList<int> GetSelectedRows()
        {
            return dataGridView.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).OrderBy(index => index).ToList();
        }

        /// <summary>
        /// Setting selects exactly the given rows; handles outside the grid are ignored.
        /// </summary>
        public IReadOnlyList<int> SelectedRows
        {
            get => GetSelectedRows();
            set
            {
                dataGridView.ClearSelection();
                foreach (var rowHandle in value.Where(rowHandle => rowHandle >= 0 && rowHandle < dataGridView.Rows.Count))
                {
                    dataGridView.Rows[rowHandle].Selected = true;
                }
            }
        }

        protected virtual void OnDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                if (column.DataPropertyName == ReportData.OBJECT_COLUMN_NAME || column.Name == ReportData.OBJECT_COLUMN_NAME)
                {
                    column.Visible = false;
                    continue;
                }

                if (reportData != null && reportData.PropertyDescriptors.TryGetValue(column.Name, out var descriptor))
                {
                    column.HeaderText = GetPropertyDescriptorCaption(descriptor);
                }
            }
        }

        private string GetPropertyDescriptorCaption(BaseUI.PropDescWrapper descriptor)
        {
            return reportData.GetPropertyDescriptor(descriptor.Name).GetDisplayText(descriptor, reportData.Servers);
        }
    }
}
