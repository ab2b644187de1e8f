using System.Collections.Generic;
using System.Text.RegularExpressions;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// Base of the export converters: holds the column's descriptor and turns values into cell text.
    /// </summary>
    public abstract class BaseExportDataConverter : IExportDataConverter
    {
        private static readonly Regex tagRegex = new Regex("<[^>]*>", RegexOptions.Compiled);
        private static readonly Regex breakRegex = new Regex("<br\\s*/?>", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        protected BaseExportDataConverter(IPropertyDescriptor propertyDescriptor)
        {
            PropertyDescriptor = propertyDescriptor;
        }

        protected IPropertyDescriptor PropertyDescriptor { get; }

        public abstract IReadOnlyList<ExportData> GetData(object objValue);

        protected string PrepareString(object value)
        {
            return PrepareString(value, PropertyDescriptor);
        }

        /// <summary>
        /// The value's text. Text of an HTML property loses its tags and gets line breaks for its break
        /// tags, so "a&lt;br&gt;&lt;b&gt;b&lt;/b&gt;" becomes "a", new line, "b". Null stays null.
        /// </summary>
        public static string PrepareString(object value, IPropertyDescriptor propertyDescriptor)
        {
            var text = value?.ToString();
            if (text == null || propertyDescriptor == null || !propertyDescriptor.IsHtml)
            {
                return text;
            }

            return tagRegex.Replace(breakRegex.Replace(text, "\n"), string.Empty);
        }
    }
}
