/*
 * Describes how a SessionStatisticsList property is shown in reports. Its value is turned into one
 * text line by Format, extra resources come from a XAML resource dictionary, and its tooltip uses
 * the template keyed by SessionStatisticsTooltipTemplate.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Base.Property;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics
{
    internal class SessionStatisticsPropertyDescriptor : ReportPropertyDescriptor<SessionStatisticsList>
    {
        public const string SessionStatisticsTooltipTemplate = "SessionStatisticsTooltipTemplate";

        public SessionStatisticsPropertyDescriptor()
        {
            HasValueFormatter<string>(Format);

            HasResourceName(
                "SessionStatisticsResources.xaml",
                "d:\\jenkins\\workspace\\SM\\jobs\\62\\sm-client\\sources\\client_common\\Reports\\Reports\\Common\\SessionStatistics\\SessionStatisticsPropertyDescriptor.cs");

            HasValueDescriptionTemplateKey(SessionStatisticsTooltipTemplate);
        }

        /// <summary>
        /// Formats each item value with the current culture's "N" pattern and joins the results
        /// with commas. Under en-US, values 12.5 and 1000 give "12.50, 1,000.00". The game style
        /// and a colon are put in front only when ShowGameStyle is true.
        /// </summary>
        private static string Format(SessionStatisticsList list)
        {
            var entries = list.Items.Select(item => item.Value.ToString("N"));
            var gameStyleName = list.GameStyle;
            var resultValue = string.Join(", ", entries);
            return !list.ShowGameStyle ? resultValue : gameStyleName + ": " + resultValue;
        }
    }
}
