/*
 * Replaces the whole float payout table with tab-separated text from the clipboard. The first line
 * gives the columns: its first cell is skipped, and each later cell is parsed as a players range
 * into a new column. Each later line becomes a row whose first cell is a place range and whose
 * later cells are percents, stored under the matching column's Name. The view model is cleared
 * first, then its columns are set, and its rows are set only once the whole text has been read.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Commands;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinInfinity;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.Xpf.Grid;
using System.IO;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View;

internal class FloatPayoutStructurePasteFormClipboardCommand : BasePasteFromClipboardCommand
{
    public FloatPayoutStructurePasteFormClipboardCommand(GridControl gridControl, DialogService dialogService) : base(gridControl, dialogService)
    {
    }

    /// <summary>
    /// The grid's DataContext must be this view model; any other type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    private FloatPayoutStructureViewModel FloatPayoutStructureViewModel => (FloatPayoutStructureViewModel)GridControl.DataContext;

    protected override void ExecuteCore()
    {
        string clipboardText = ClipboardUtils.GetText(System.Windows.TextDataFormat.Text);
        if (clipboardText == null)
        {
            return;
        }

        // Clearing happens before the header line is checked, so if that line yields no columns
        // the method returns with the table left empty.
        FloatPayoutStructureViewModel.Clear();

        using (StringReader reader = new StringReader(clipboardText))
        {
            var items = new List<FloatPayoutStructureItemViewModel>();

            int lineCounter = 0;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (lineCounter == 0)
                {
                    var columnViewModels = CreateColumns(line);
                    if (!columnViewModels.Any())
                    {
                        return;
                    }

                    FloatPayoutStructureViewModel.SetColumns(columnViewModels);
                }
                else
                {
                    // Each row is read against the columns that were just set from the header
                    // line.
                    FloatPayoutStructureItemViewModel item = CreateItem(FloatPayoutStructureViewModel.Columns, line);
                    if (item != null)
                    {
                        items.Add(item);
                    }
                }

                lineCounter++;
            }

            // Rows reach the view model in one call after all lines are read, not one at a time.
            FloatPayoutStructureViewModel.SetItems(items);
        }
    }

    private static IReadOnlyList<FloatPayoutStructureColumnViewModel> CreateColumns(string line)
    {
        string[] values = line.Split(new[] { '\t' });
        if (!values.Any())
        {
            return null;
        }

        var columnViewModels = new List<FloatPayoutStructureColumnViewModel>();

        int counter = 0;
        foreach (string value in values)
        {
            // The first header cell sits above the place-range column, so it makes no column; a
            // header of "x\t10\t20" gives two columns.
            if (counter != 0)
            {
                var range = new PlayersRangeConverter().ConvertBack(value, null);

                var columnViewModel = new FloatPayoutStructureColumnViewModel
                {
                    Range = range
                };

                columnViewModels.Add(columnViewModel);
            }

            counter++;
        }

        return columnViewModels;
    }

    private static FloatPayoutStructureItemViewModel CreateItem(IReadOnlyList<FloatPayoutStructureColumnViewModel> columnViewModels, string line)
    {
        using (StringReader reader = new StringReader(line))
        {
            string[] splittedLine = StringUtils.SplitAndTrim(line, '\t');
            if (!splittedLine.Any())
            {
                return null;
            }

            var item = new FloatPayoutStructureItemViewModel();

            int columnIndex = 0;
            foreach (string stringValue in splittedLine)
            {
                if (columnIndex == 0)
                {
                    // The first cell of a row is parsed as that row's place range.
                    item.Range = new MinInfinityLinkedRangeConverter().ConvertBack(stringValue, null);
                }
                else
                {
                    FloatPayoutStructureColumnViewModel columnViewModel = columnViewModels[columnIndex];
                    // A cell that does not parse as a decimal is skipped, leaving that field unset
                    // on the row.
                    if (decimal.TryParse(stringValue, out var value))
                    {
                        item.SetPercents(columnViewModel.Name, value);
                    }
                }

                columnIndex++;
            }

            return item;
        }
    }
}
