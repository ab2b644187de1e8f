using System;
using System.Collections.Generic;
using System.Data;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid
{
    /// <summary>
    /// The rows of a grid report as a DataTable: one column per report property with the converted cell
    /// value, and a hidden column holding the row's object.
    /// </summary>
    public class ReportData : BaseReportData
    {
        /// <summary>
        /// The column that holds each row's business object.
        /// </summary>
        public const string OBJECT_COLUMN_NAME = "ReportObject";

        public ReportData(Type typeObject, IReadOnlyList<IServer> servers, INavigationService navigationService, ISessionEnvironment sessionEnvironment)
            : base(typeObject, servers, navigationService, sessionEnvironment)
        {
        }

        /// <summary>
        /// The table the grid shows; null until InitFormatTable.
        /// </summary>
        public DataTable DataTable { get; private set; }

        public bool IsFillTable => DataTable != null && DataTable.Rows.Count > 0;

        /// <summary>
        /// Creates the empty table with a column per report property.
        /// </summary>
        public void InitFormatTable()
        {
            var dataTable = new DataTable();
            foreach (var descriptor in ReportDescriptors)
            {
                dataTable.Columns.Add(descriptor.Name, typeof(object));
            }
            dataTable.Columns.Add(OBJECT_COLUMN_NAME, typeof(BLBase));
            DataTable = dataTable;
        }

        /// <summary>
        /// Adds a row per object.
        /// </summary>
        public void AddObjects(IReadOnlyList<BLBase> objects)
        {
            foreach (var obj in objects)
            {
                var row = DataTable.NewRow();
                row[OBJECT_COLUMN_NAME] = obj;
                FillRow(row, obj);
                DataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Writes the current values of each row's object into the row again.
        /// </summary>
        public void ApplyData()
        {
            if (DataTable == null)
            {
                return;
            }

            foreach (DataRow row in DataTable.Rows)
            {
                var obj = GetObject(row);
                if (obj != null)
                {
                    FillRow(row, obj);
                }
            }
        }

        /// <summary>
        /// Removes the rows and keeps the columns.
        /// </summary>
        public void ClearData()
        {
            DataTable?.Clear();
        }

        public override void Clear()
        {
            base.Clear();
            DataTable = null;
        }

        /// <summary>
        /// The row's object; null for a row of another table.
        /// </summary>
        public BLBase GetObject(DataRow dataRow)
        {
            if (!dataRow.Table.Columns.Contains(OBJECT_COLUMN_NAME))
            {
                return null;
            }

            return dataRow[OBJECT_COLUMN_NAME] as BLBase;
        }

        private void FillRow(DataRow row, BLBase obj)
        {
            foreach (var descriptor in ReportDescriptors)
            {
                if (!row.Table.Columns.Contains(descriptor.Name))
                {
                    continue;
                }

                row[descriptor.Name] = ConvertValue(descriptor, descriptor.GetValue(obj)) ?? DBNull.Value;
            }
        }
    }
}
