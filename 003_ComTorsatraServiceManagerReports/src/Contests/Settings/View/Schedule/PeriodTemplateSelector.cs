/*
 * Chooses the data template for a schedule period view model by its runtime type. The three
 * template properties start as null! and must be assigned before any selection runs.
 */
using System.Windows;
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule
{
    class PeriodTemplateSelector : DataTemplateSelector
    {
        public DataTemplate OnlyOnceTemplate { get; set; } = null!;

        public DataTemplate DailyTemplate { get; set; } = null!;

        public DataTemplate PeriodicalTemplate { get; set; } = null!;

        public override DataTemplate? SelectTemplate(object item, DependencyObject container)
        {
            // Any other item type, including null, gets null, so no template is chosen.
            return item switch
            {
                OnlyOnceViewModel   => OnlyOnceTemplate,
                DailyViewModel      => DailyTemplate,
                PeriodicalViewModel => PeriodicalTemplate,
                _                   => null,
            };
        }
    }
}
