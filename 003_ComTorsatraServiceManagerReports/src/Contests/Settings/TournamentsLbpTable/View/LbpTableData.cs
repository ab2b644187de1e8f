/*
 * View model for one condition's points table. It holds the table inside an
 * LbpTableWindowViewModel, opens that model in a modal editing window, and builds a two-column
 * tooltip of places and points from the table's current rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;

/// <summary>
///     Table data for condition
/// </summary>
internal class LbpTableData : BaseViewModel
{
    /// <summary>
    /// Shared by Table, the tooltip and the edit window, so edits made in the window show up in
    /// both.
    /// </summary>
    private readonly LbpTableWindowViewModel viewModel;

    public LbpTableData(TltPointsTable table)
    {
        viewModel = new LbpTableWindowViewModel(table);
        EditLbpTableCommand = new DelegateCommand(EditLbpTable);
    }

    public TltPointsTable Table => viewModel.Table;

    public ICommand EditLbpTableCommand { get; }

    public string Tooltip => BuildTooltip();

    /// <summary>
    /// Rows with Places take consecutive ranges; Percents rows do not move the counter. Rows
    /// Places=1, Places=2, Percents=10 give "1", "2 – 3" and "10%", and the counter ends at 4. A
    /// row with neither value gets an empty place. A final "losers" line is always added, so Max
    /// never sees an empty list.
    /// </summary>
    private string BuildTooltip()
    {
        ICollection<Tuple<string, string>> lines = new List<Tuple<string, string>>();

        var currentPlace = 1;
        foreach (var row in Table.Rows)
        {
            var place = string.Empty;
            if (row.Places != null)
            {
                place = string.Format(row.Places > 1 ? "{0} – {1}" : "{0}", currentPlace, currentPlace + row.Places.Value - 1);
                currentPlace += row.Places.Value;
            }
            else if (row.Percents != null)
            {
                place = row.Percents + "%";
            }

            var points = row.Points.ToString("N0");
            var line = new Tuple<string, string>(place, points);
            lines.Add(line);
        }

        lines.Add(new Tuple<string, string>("losers", Table.LosersPoints.ToString("N0")));

        // The first column is padded one past its widest entry. "losers" (6) beats "2 – 3" (5), so
        // it is 7 wide. Points are right-aligned to their widest string.
        var firstLength = lines.Max(line => line.Item1.Length) + 1;
        var secondLength = lines.Max(line => line.Item2.Length);

        return string.Join(Environment.NewLine, lines.Select(line => line.Item1.PadRight(firstLength) + line.Item2.PadLeft(secondLength)));
    }

    private void EditLbpTable()
    {
        new LbpTableWindow(viewModel).ShowDialog();
    }
}
