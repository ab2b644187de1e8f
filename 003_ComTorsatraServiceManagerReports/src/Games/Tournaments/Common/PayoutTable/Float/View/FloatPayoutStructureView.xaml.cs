/*
 * Handles the float payout grid's events against the FloatPayoutStructureViewModel in its
 * DataContext. Cell selection is mirrored into the view model's place-range and players-range
 * selections. The first row's range cell shows a fixed caption, pasted text is turned into ranges
 * or percents, and any cell edit refreshes all visible rows.
 */
using System;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Grid;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View;

/// <summary>
/// Interaction logic for FloatPayoutStructureView.xaml
/// </summary>
public partial class FloatPayoutStructureView : UserControl
{
    public FloatPayoutStructureView()
    {
        InitializeComponent();
    }

    private void OnGridControlSelectionChanged(object sender, GridSelectionChangedEventArgs e)
    {
        var viewModel = (FloatPayoutStructureViewModel)DataContext;

        var selectedCells = TableView.GetSelectedCells();
        if (!selectedCells.Any())
        {
            return;
        }

        // Selected cells are reduced to distinct rows, and their column DataContexts to distinct
        // columns, so a block of cells selects each range only once.
        var items = selectedCells.Select(gridCell => gridCell.Row).Distinct().Cast<FloatPayoutStructureItemViewModel>().ToList();
        viewModel.PlacesRangesViewModel.SelectItems(items);

        var columns = selectedCells.Select(gridCell => gridCell.Column.DataContext).Distinct().Cast<FloatPayoutStructureColumnViewModel>().ToList();
        viewModel.PlayersRangesViewModel.SelectItems(columns);
    }

    private static string RangeColumnName => $"RowData.Row.{nameof(FloatPayoutStructureItemViewModel.Range)}";

    private void OnGridControlCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs args)
    {
        if (args.Column.FieldName != RangeColumnName)
        {
            return;
        }

        // Only row handle 0 gets the caption; every other row keeps its own range text.
        if (args.RowHandle != 0)
        {
            return;
        }

        args.DisplayText = "Prizes\\Entries";
    }

    private void OnTableViewClipboardRowCellValuePasting(object sender, ClipboardRowCellValuePastingEventArgs e)
    {
        if (e.Column.FieldName == RangeColumnName)
        {
            return;
        }

        if (e.RowHandle < 0)
        {
            return;
        }

        var value = e.Value as string;

        if (value == null)
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(value))
        {
            e.Value = null;
        }

        // Row 0 holds the columns' players ranges, so its cells are converted to ranges; other
        // rows take a decimal percent, or null when the text does not parse.
        if (e.RowHandle == 0)
        {
            e.Value = new PlayersRangeConverter().ConvertBack(value, null);
            return;
        }

        if (decimal.TryParse(value, out var percentValue))
        {
            e.Value = percentValue;
            return;
        }

        e.Value = null;
    }

    private void OnTableViewCellValueChanged(object sender, CellValueChangedEventArgs e)
    {
        GridControl grid = TableView.Grid;
        for (int i = 0; i < grid.VisibleRowCount; i++)
        {
            grid.RefreshRow(i);
        }
    }
}
