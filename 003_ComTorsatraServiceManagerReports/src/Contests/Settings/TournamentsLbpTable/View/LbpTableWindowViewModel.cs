using System;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SessionBased.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View
{
    /// <summary>
    /// The points table dialog of a condition row: each opening edits a copy of Table, which OK
    /// replaces; Cancel keeps the previous table.
    /// </summary>
    internal class LbpTableWindowViewModel : BaseViewModel
    {
        private LbpTableViewModel tableViewModel;

        public LbpTableWindowViewModel(TltPointsTable table)
        {
            Table = table;
            OkCommand = new DelegateCommand(Ok);
        }

        public event Action Closed;

        public TltPointsTable Table { get; private set; }

        public LbpTableViewModel TableViewModel
        {
            get => tableViewModel;
            private set => SetPropertyValue(ref tableViewModel, value);
        }

        public ICommand OkCommand { get; }

        /// <summary>
        /// Starts an edit of the current table.
        /// </summary>
        public void Open()
        {
            TableViewModel = new LbpTableViewModel(Table) { IsReadOnly = IsReadOnly };
        }

        private void Ok()
        {
            Table = TableViewModel.Save();
            Closed?.Invoke();
        }
    }
}
