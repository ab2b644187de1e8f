/*
 * Replaces the grid's default total and group summary format strings, so both use one set. Sum,
 * min, max and average get a label, group separators and up to two decimals; count is shown as a
 * plain whole number.
 */
using DevExpress.Xpf.Grid;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class CustomGridControlLocalizer : GridControlLocalizer
    {
        protected override void PopulateStringTable()
        {
            // The base table is filled first, so the entries added below overwrite its defaults.
            base.PopulateStringTable();

            // Trailing decimals are optional: 1234.5 shows as "SUM=1,234.5" and 1234.567 as
            // "SUM=1,234.57", with separators taken from the current culture.
            const string summarySum = "SUM={0:#,0.##}";
            const string summaryMin = "MIN={0:#,0.##}";
            const string summaryMax = "MAX={0:#,0.##}";
            const string summaryAvg = "AVG={0:#,0.##}";
            // Count has no label, and 12345 shows as "12,345".
            const string summaryCount = "{0:N0}";

            this.AddString(GridControlStringId.DefaultSummaryFormatString_Sum, summarySum);
            this.AddString(GridControlStringId.DefaultSummaryFormatString_Min, summaryMin);
            this.AddString(GridControlStringId.DefaultSummaryFormatString_Max, summaryMax);
            this.AddString(GridControlStringId.DefaultSummaryFormatString_Avg, summaryAvg);
            this.AddString(GridControlStringId.DefaultSummaryFormatString_Count, summaryCount);

            this.AddString(GridControlStringId.DefaultGroupSummaryFormatString_Sum, summarySum);
            this.AddString(GridControlStringId.DefaultGroupSummaryFormatString_Min, summaryMin);
            this.AddString(GridControlStringId.DefaultGroupSummaryFormatString_Max, summaryMax);
            this.AddString(GridControlStringId.DefaultGroupSummaryFormatString_Avg, summaryAvg);
            this.AddString(GridControlStringId.DefaultGroupSummaryFormatString_Count, summaryCount);
        }
    }
}
