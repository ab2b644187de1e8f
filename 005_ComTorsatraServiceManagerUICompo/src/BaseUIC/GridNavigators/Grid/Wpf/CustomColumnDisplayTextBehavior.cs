/*
 * Replaces the grid's display text for money, summable containers and TimeSpan values, using the
 * column's format providers. Columns with a value formatter, and values of any other type, keep
 * the text the grid produced.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using Com.Torsatra.ServiceManager.BizLogic;


namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class CustomColumnDisplayTextBehavior : Behavior<GridControl>
    {
        protected override void OnAttached()
        {
            base.AssociatedObject.CustomColumnDisplayText += OnCustomColumnDisplayText;
        }

        protected override void OnDetaching()
        {
            base.AssociatedObject.CustomColumnDisplayText -= OnCustomColumnDisplayText;
        }

        private static void OnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            var column = (ColumnViewModel) e.Column.DataContext;
            if (column.IsValueFormatter)
            {
                // Value-formatted columns are left to their formatter, even for money or TimeSpan
                // values.
                return;
            }

            var value = e.Value;

            if (value is IMoney money)
            {
                e.DisplayText = money.ToString(column.FormatProvider);
            }
            else if (value is ISummableValuesContainer)
            {
                // Sums of money are written as each amount of money is.
                e.DisplayText = string.Format(column.FormatProvider, "{0}", value);
            }
            else if (value is System.TimeSpan span)
            {
                // TimeSpanFormatProvider is set only on TimeSpan-typed columns; with a null
                // provider, string.Format falls back to the current culture.
                e.DisplayText = string.Format(column.TimeSpanFormatProvider, "{0}", span);
            }

        }
    }
}
