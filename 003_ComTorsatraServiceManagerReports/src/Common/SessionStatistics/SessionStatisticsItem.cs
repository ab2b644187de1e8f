/*
 * Holds one statistic and formats it for display. The view model shows the value with the current
 * culture's "N" format, e.g. 1234.5 as "1,234.50" in en-US, and adds "%" for percentages, as in
 * "12.50%". GameStyle builds a text row labelled "Game style" holding the raw string.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics
{
    public class SessionStatisticsItem
    {
        public SessionStatisticsItem(string name, decimal value, bool isPercents)
        {
            Name = name;
            Value = value;
            IsPercents = isPercents;
        }

        public string Name { get; }
        public decimal Value { get; }
        public bool IsPercents { get; }
    }

    public class SessionStatisticsItemViewModel : Com.Torsatra.ServiceManager.UIComponents.WPF.BaseViewModel
    {
        public static SessionStatisticsItemViewModel GameStyle(string gameStyle)
        {
            return new SessionStatisticsItemViewModel("Game style", gameStyle);
        }

        private SessionStatisticsItemViewModel(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public SessionStatisticsItemViewModel(SessionStatisticsItem item)
        {
            Name = item.Name;
            Value = item.Value.ToString("N");
            if (item.IsPercents)
            {
                Value += "%";
            }
        }

        public string Name { get; }
        public string Value { get; }
    }
}
