/*
 * Picks the column template for each ColumnViewModel from its property type and flags, and the
 * first match wins. The order is: bool without a value formatter, DateTime, numeric without a
 * display format, ImageData types, sparkline, then the default. Items that are not column view
 * models go to the base selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class ColumnGeneratorTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultColumnTemplate { get; set; }
        public DataTemplate BoolColumnTemplate { get; set; }
        public DataTemplate DateTimeColumnTemplate { get; set; }
        public DataTemplate NumericColumnTemplate { get; set; }
        public DataTemplate SparklineColumnTemplate { get; set; }
        public DataTemplate ImageColumnTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is ColumnViewModel columnViewModel))
            {
                return base.SelectTemplate(item, container);
            }

            var type = columnViewModel.PropertyType;
            // A bool column with a value formatter falls through to the later checks, usually
            // ending at the default template.
            if (type == typeof(bool) && !columnViewModel.IsValueFormatter)
            {
                return BoolColumnTemplate;
            }

            if (type == typeof(DateTime))
            {
                return DateTimeColumnTemplate;
            }

            // A numeric column with an explicit display format skips this branch. A decimal column
            // with DisplayFormat set ends at the sparkline or default template.
            if (columnViewModel.DisplayFormat == null && TypeHelper.IsNumeric(type))
            {
                return NumericColumnTemplate;
            }

            if (typeof(ImageData).IsAssignableFrom(type))
            {
                return ImageColumnTemplate;
            }

            // Sparkline is checked after the type checks, so a bool, DateTime or unformatted
            // numeric sparkline column gets its type's template instead.
            if (columnViewModel.IsSparkline)
            {
                return SparklineColumnTemplate;
            }

            return DefaultColumnTemplate;
        }
    }
}
