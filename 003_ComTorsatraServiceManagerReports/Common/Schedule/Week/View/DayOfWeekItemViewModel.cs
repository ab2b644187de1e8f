using System;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;

namespace Com.Torsatra.ServiceManager.Reports.Common.Schedule.Week.View
{
    /// <summary>
    /// A day of the week in a list of days to choose, shown by its name, with its short name for
    /// narrow places.
    /// </summary>
    public class DayOfWeekItemViewModel : ItemViewModel<DayOfWeek>
    {
        public DayOfWeekItemViewModel(DayOfWeek dayOfWeek, string name, string shortName)
            : base(dayOfWeek, name)
        {
            ShortName = shortName;
        }

        public string ShortName { get; }
    }
}
