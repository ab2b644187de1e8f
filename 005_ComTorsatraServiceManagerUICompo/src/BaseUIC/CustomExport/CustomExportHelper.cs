/*
 * Exports report grid data to an Xls spreadsheet. Each constructor gathers the data objects,
 * property descriptors and columns, sorted by visible index, from either a grid view model or a
 * report column view. Init then fills an in-memory SpreadsheetControl straight away, and
 * ExportToXls only saves it and offers to open the file. Init walks the columns, writes one or
 * more bold captions per column, turns each record's value into one or more adjacent cells, and
 * applies number formats per sub-column. Offsets keep hidden columns from leaving gaps and let
 * multi-caption columns push later ones along. The sheet is either normal or transposed, depending
 * on isNormalGrid.
 */
using Com.Torsatra.ServiceManager.BaseUI.Property;
using ValueTuple = System.ValueTuple<string, bool>;
using GridColumn = DevExpress.Xpf.Grid.GridColumn;
using PropDescWrapper = Com.Torsatra.ServiceManager.BaseUI.PropDescWrapper;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    public sealed class CustomExportHelper
    {
        #region Constants and Fields
        private readonly bool isNormalGrid;
        /// <summary>
        /// One row, or one column when transposed, is reserved for captions ahead of the first
        /// record.
        /// </summary>
        private const int CAPTION_SHIFT = 1;
        private readonly SpreadsheetControl spreadsheet;
        /// <summary>
        /// Pairs of field name and visibility flag, in visible-index order.
        /// </summary>
        private readonly IReadOnlyList<ValueTuple> columnCollection;
        private readonly IReadOnlyList<BLBase> reportDataObjects;
        private readonly IMoneyExportFormatter formatProvider;
        private readonly IExportDataConverterFactory valueFactory;
        private readonly IReadOnlyDictionary<string, PropDescWrapper> propertyDescriptors;
        private readonly IObjectPropertiesDescriptor objectPropertiesDescriptor;
        #endregion

        #region Ctor
        private CustomExportHelper(
            IReadOnlyList<GridColumn> columns,
            BaseReportGridViewModel viewModel,
            bool isNormalGrid = true,
            IExportDataConverterFactory valueFactory = null)
        {
            reportDataObjects = viewModel.GetObjects();
            propertyDescriptors = viewModel.ReportDescriptorsDictionary;
            objectPropertiesDescriptor = viewModel.ObjectPropertiesDescriptor;

            // Hidden columns stay in the list with a false flag, and Init skips them while
            // shifting later columns back.
            columnCollection = columns
                .OrderBy(column => column.VisibleIndex)
                .Select(column => new ValueTuple(column.FieldName, column.Visible))
                .ToList();
            formatProvider = (IMoneyExportFormatter)viewModel.FormatProvider;
            this.isNormalGrid = isNormalGrid;
            // Without a supplied factory, the default ExportDataConverterFactory is used.
            this.valueFactory = valueFactory ?? new ExportDataConverterFactory();
            spreadsheet = new SpreadsheetControl();
            // Init runs in the constructor, so the sheet is complete before ExportToXls saves it.
            Init();
        }

        private CustomExportHelper(
            BaseReportColumnView reportColumnView,
            bool isNormalGrid = true,
            IExportDataConverterFactory valueFactory = null)
        {
            reportDataObjects = reportColumnView.GetObjects();
            propertyDescriptors = reportColumnView.PropertyDescriptors;
            objectPropertiesDescriptor = reportColumnView.ObjectPropertiesDescriptor;

            columnCollection = reportColumnView.Columns
                .OrderBy(column => column.VisibleIndex)
                .Select(column => new ValueTuple(column.FieldName, column.Visible))
                .ToList();
            formatProvider = (IMoneyExportFormatter)reportColumnView.FormatProvider;
            this.isNormalGrid = isNormalGrid;
            this.valueFactory = valueFactory ?? new ExportDataConverterFactory();
            spreadsheet = new SpreadsheetControl();
            Init();
        }
        #endregion

        #region Public Interface
        public static void ExportToXls(IReadOnlyList<GridColumn> columns, BaseReportGridViewModel viewModel, string fileName,
            bool isNormalGrid = true, IExportDataConverterFactory valueFactory = null)
        {
            new CustomExportHelper(columns, viewModel, isNormalGrid, valueFactory).ExportToXls(fileName);
        }

        public static void ExportToXls(BaseReportColumnView reportColumnView, string fileName,
            bool isNormalGrid = true, IExportDataConverterFactory valueFactory = null)
        {
            new CustomExportHelper(reportColumnView, isNormalGrid, valueFactory).ExportToXls(fileName);
        }
        #endregion

        #region Implementation
        private void ExportToXls(string fileName)
        {
            spreadsheet.SaveDocument(fileName, DocumentFormat.Xls);
            // The dialog returns the chosen button text; only Yes starts the saved file with
            // Process.Start, which opens it in the associated application.
            bool result = MessageDialog.Show("Data was exported. Do you want to open it?", "Open Export",
                MessageBoxIcon.Question, false, new[] { "Yes", "No" }, null, false) == "Yes";
            if (result)
            {
                Process.Start(fileName);
            }
        }

        private void Init()
        {
            // With no records the sheet stays empty, without captions or a currency header, and
            // the empty document is still saved.
            if (!reportDataObjects.Any()) return;

            var worksheet = spreadsheet.ActiveWorksheet;
            var settings = new MoneyExportSettings(reportDataObjects, propertyDescriptors.Values.ToList(), formatProvider);

            // When all records share one report currency, two rows above the captions are reserved
            // for the currency line. In the normal layout the captions then land on row 2 and the
            // first record on row 3.
            var localOffset = settings.IsSingleReportCurrency ? 2 : 0;
            var globalOffset = 0;
            for (int columnIndex = 0; columnIndex < columnCollection.Count; columnIndex++)
            {
                ValueTuple column = columnCollection[columnIndex];

                if (!column.Item2)
                {
                    --globalOffset; // to remove columns not visible in columnView
                    continue;
                }

                // The indexer requires a descriptor for every visible field name; a missing key
                // throws KeyNotFoundException.
                var pd = propertyDescriptors[column.Item1];
                // The distinct servers of all records are recomputed for each column and handed to
                // the caption factory.
                var servers = reportDataObjects.Select(reportDataObject => reportDataObject.Server).Distinct().ToList();
                var propertyDescriptor = objectPropertiesDescriptor?.GetPropertyDescriptor(column.Item1);
                var captions = ExportCaptionsFactory.CreateCaptions(pd, propertyDescriptor, settings, servers);

                for (var captionIndex = 0; captionIndex < captions.Count; captionIndex++)
                {
                    var captionCell = GetCaptionCell(worksheet, columnIndex, globalOffset, captionIndex, localOffset);
                    SetCellValue(captionCell, captions[captionIndex]);
                    captionCell.Font.Bold = true;
                }

                var t = pd.GetInnerProperty();
                var exportDataConverter = valueFactory.CreateConverter(t, propertyDescriptor, settings);

                for (int rowIndex = 0; rowIndex < reportDataObjects.Count; rowIndex++)
                {
                    var obj = reportDataObjects[rowIndex];
                    var value = pd.GetValue(obj);
                    var exportDataObjects = new List<ExportData>();

                    // A null value, or a column with no converter, produces no converted cells;
                    // IReportValue wrappers are unwrapped before conversion.
                    if (value != null && exportDataConverter != null)
                    {
                        exportDataObjects.AddRange(exportDataConverter.GetData(value is IReportValue ? ((IReportValue)value).Value : value));
                    }
                    // For non-money types that have a value formatter, the first converted cell is
                    // replaced by the formatter's string. That string is computed from the
                    // original, possibly wrapped, value. Money values keep their converted cells.
                    if (exportDataObjects.Any() && !typeof(IMoney).IsAssignableFrom(t))
                    {
                        if (propertyDescriptor?.ValueFormatter != null)
                        {
                            string str = GetValue(propertyDescriptor, value, obj);
                            exportDataObjects[0] = new ExportData { Value = str };
                        }
                    }
                    // Description and progress text from the descriptor are appended after the
                    // converted cells. For example, one converted value plus a description fills
                    // two adjacent cells.
                    exportDataObjects.AddRange(GetFormatterExportData(propertyDescriptor, value, obj));

                    for (int contentIndex = 0; contentIndex < exportDataObjects.Count; contentIndex++)
                    {
                        var worksheetCell = GetWorksheetCell(worksheet, rowIndex, columnIndex, globalOffset, contentIndex, localOffset);
                        ExportData data = exportDataObjects[contentIndex];
                        SetCellValue(worksheetCell, data.Value);
                    }

                }
                // Number formats are set on the entire sheet column, or on the row when
                // transposed, for each sub-column index.
                var contentStyles = ExportStylesFactory.CreateStyles(pd, propertyDescriptor);
                for (int contentIndex = 0; contentIndex < contentStyles.Count; contentIndex++)
                {
                    SetCellStyle(GetWorksheetRecordRange(worksheet, columnIndex, globalOffset, contentIndex, localOffset), contentStyles[contentIndex]);
                }
                // Worked example: for columns A (1 caption), B (hidden), C (2 captions) and D, A
                // lands at 0 and B sets the offset to -1. C then fills 1 and 2, which brings the
                // offset back to 0, and D lands at 3.
                globalOffset += captions.Count - 1;
            }

            // The auto filter is added only in the normal layout, and it starts at the caption
            // row.
            if (isNormalGrid)
            {
                CreateAutoFilterForAllColumns(worksheet, localOffset);
            }
            if (settings.IsSingleReportCurrency)
            {
                CreateCurrencyHeader(worksheet, settings.CurrencyCodes);
            }
            AutoFitAllColumns(worksheet);
        }

        /// <summary>
        /// Collects up to two extra cells, holding the descriptor's value description and its
        /// progress, and drops nulls and whitespace-only strings. Without a descriptor both entries
        /// are null, so the list is empty.
        /// </summary>
        private static IReadOnlyList<ExportData> GetFormatterExportData(IPropertyDescriptor propertyDescriptor, object objValue, object context)
        {
            IReadOnlyList<ExportData> valueDescriptions = new List<object>
            {
                GetValueDescription(propertyDescriptor, objValue, context),
                propertyDescriptor?.GetProgress(objValue)
            }
                .Where(CheckFormattedValue)
                .Select(value => new ExportData { Value = value })
                .ToList();
            return valueDescriptions;
        }

        private static bool CheckFormattedValue(object value)
        {
            if (value is string s)
            {
                return !string.IsNullOrWhiteSpace(s);
            }
            else
            {
                return value != null;
            }
        }

        private static string GetValueDescription(IPropertyDescriptor propertyDescriptor, object value, object context)
        {
            if (propertyDescriptor == null)
            {
                return null;
            }
            return BaseExportDataConverter.PrepareString(propertyDescriptor.GetValueDescription(value, context), propertyDescriptor);
        }
        private static string GetValue(IPropertyDescriptor propertyDescriptor, object value, object context)
        {
            if (propertyDescriptor == null)
            {
                return null;
            }
            return BaseExportDataConverter.PrepareString(propertyDescriptor.GetValue(value, context), propertyDescriptor);
        }

        /// <summary>
        /// Null data leaves the cell untouched. Text containing a line feed turns on wrapping so
        /// that each line shows inside the cell.
        /// </summary>
        private static void SetCellValue(CellRange worksheetCell, object data)
        {
            if (data == null)
            {
                return;
            }
            worksheetCell.SetValue(data);
            if (data.ToString().Contains("\n"))
            {
                worksheetCell.Style.Alignment.WrapText = true;
            }
        }

        private static void SetCellStyle(Formatting range, ExportStyle exportStyle)
        {
            // A null or empty format leaves the default number format in place.
            if (!string.IsNullOrEmpty(exportStyle.Format))
            {
                range.NumberFormat = exportStyle.Format;
            }
        }

        /// <summary>
        /// Writes the label into A1 and the distinct currency codes, comma-separated, into B1; for
        /// example, codes USD, EUR, USD give "USD, EUR".
        /// </summary>
        private static void CreateCurrencyHeader(Worksheet worksheet, IReadOnlyList<string> settingsCurrencyCodes)
        {
            worksheet.Cells[0, 0].SetValue("Currency:");
            worksheet.Cells[0, 1].SetValue(string.Join(", ", settingsCurrencyCodes.Distinct()));
        }

        /// <summary>
        /// When isNormalGrid is false the sheet is transposed: records run across columns and
        /// fields run down rows. CAPTION_SHIFT leaves room for the caption row or caption column.
        /// </summary>
        private Cell GetWorksheetCell(Worksheet worksheet, int rowIndex, int columnIndex, int globalOffset, int localOffset, int headerOffset)
        {
            // The fifth argument is the sub-cell index within a column and the last is the header
            // offset. For example, in the normal layout, record 0, column 1, offset 0, sub-cell 1
            // and header 2 give row 3, column 2.
            int row, column;
            if (isNormalGrid)
            {
                row = rowIndex + CAPTION_SHIFT + headerOffset;
                column = columnIndex + globalOffset + localOffset;
            }
            else
            {
                row = columnIndex + globalOffset + localOffset + headerOffset;
                column = rowIndex + CAPTION_SHIFT;
            }
            return worksheet.Cells[row, column];
        }

        private CellRange GetWorksheetRecordRange(Worksheet worksheet, int columnIndex, int globalOffset, int localOffset, int headerOffset)
        {
            // In the normal layout this is the sheet column of the field's sub-column. When
            // transposed it is the row, shifted by the header offset in the same way as the cells.
            int index = columnIndex + globalOffset + localOffset;
            if (isNormalGrid)
            {
                return worksheet.Columns[index];
            }
            index += headerOffset;
            return worksheet.Rows[index];
        }

        private Cell GetCaptionCell(Worksheet worksheet, int columnIndex, int globalOffset, int captionIndex, int headerOffset)
        {
            // Captions sit in the header row in the normal layout, or in sheet column 0 when
            // transposed, and they advance by one per caption index.
            int row, column;
            if (isNormalGrid)
            {
                row = headerOffset;
                column = columnIndex + globalOffset + captionIndex;
            }
            else
            {
                row = columnIndex + globalOffset + captionIndex + headerOffset;
                column = 0;
            }
            return worksheet.Cells[row, column];
        }

        private static void CreateAutoFilterForAllColumns(Worksheet worksheet, int captionRow)
        {
            // The filter covers the printable range from the caption row down, so the currency
            // header rows above it are left out.
            CellRange usedRange = worksheet.GetPrintableRange();
            worksheet.AutoFilter.Apply(worksheet.Range.FromLTRB(usedRange.LeftColumnIndex, captionRow, usedRange.RightColumnIndex, usedRange.BottomRowIndex));
        }

        private static void AutoFitAllColumns(Worksheet worksheet)
        {
            // Fits the widths of every column from 0 through the last used one.
            worksheet.Columns.AutoFit(0, worksheet.Columns.LastUsedIndex);
        }
        #endregion
    }

}
