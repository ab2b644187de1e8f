using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SessionBased.View
{
    /// <summary>
    /// Edits a points table: the rows of places (or percents of the field) with their points, and
    /// the points of the losers. Save gives a new table with the edited condition kept.
    /// </summary>
    internal class LbpTableViewModel : BaseViewModel
    {
        private readonly string condition;
        private decimal losersPoints;

        public LbpTableViewModel(TltPointsTable table)
        {
            condition = table.Condition;
            losersPoints = table.LosersPoints;
            Rows = new ObservableCollection<LbpTableRowViewModel>(table.Rows.Select(row => new LbpTableRowViewModel
            {
                Places = row.Places,
                Percents = row.Percents,
                Points = row.Points
            }));
        }

        public ObservableCollection<LbpTableRowViewModel> Rows { get; }

        public decimal LosersPoints
        {
            get => losersPoints;
            set => SetPropertyValue(ref losersPoints, value);
        }

        public TltPointsTable Save()
        {
            return new TltPointsTable(Rows.Select(row => new TltPointsTableRow(row.Places, row.Percents, row.Points)), LosersPoints, condition);
        }
    }

    /// <summary>
    /// A row of the points table being edited.
    /// </summary>
    internal class LbpTableRowViewModel : BaseViewModel
    {
        private int? places;
        private decimal? percents;
        private decimal points;

        public int? Places
        {
            get => places;
            set => SetPropertyValue(ref places, value);
        }

        public decimal? Percents
        {
            get => percents;
            set => SetPropertyValue(ref percents, value);
        }

        public decimal Points
        {
            get => points;
            set => SetPropertyValue(ref points, value);
        }
    }
}
