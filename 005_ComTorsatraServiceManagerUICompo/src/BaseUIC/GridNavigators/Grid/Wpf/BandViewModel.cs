/*
 * Holds a band's header and its columns for the grid. When the band is even, it sets every one of
 * its columns' IsEvenBand flag to true, so each column carries the band's even marking.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class BandViewModel : BaseViewModel
    {
        public BandViewModel(string header, IReadOnlyList<ColumnViewModel> columnViewModels, bool isEvenBand)
        {
            Header = header;
            Columns = new ObservableCollection<ColumnViewModel>(columnViewModels);
            IsEvenBand = isEvenBand;
            // Columns are only ever set to true here, never reset to false, so a column passed to
            // an odd band keeps whatever flag it already had.
            if (isEvenBand)
            {
                foreach (ColumnViewModel c in Columns)
                {
                    c.IsEvenBand = true;
                }
            }
        }

        #region Members

        public string Header { get; }

        public bool IsEvenBand { get; }

        #endregion

        public ObservableCollection<ColumnViewModel> Columns { get; }
    }
}
