/*
 * One-way WPF converter that turns a SessionStatisticsList into a list of row view models. The
 * game-style row goes first when the list asks for it; any other value is returned unchanged.
 */
using System;
using System.Globalization;
using System.Linq;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics
{
    public class SessionStatisticsConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is SessionStatisticsList list)
            {
                var viewModels = list
                    .Items
                    .Select(item => new SessionStatisticsItemViewModel(item))
                    .ToList();
                if (list.ShowGameStyle)
                {
                    // Index 0 puts the game style above the statistics rows.
                    viewModels.Insert(0, SessionStatisticsItemViewModel.GameStyle(list.GameStyle));
                }
                return viewModels;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
