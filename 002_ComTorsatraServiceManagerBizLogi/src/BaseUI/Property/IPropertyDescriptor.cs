using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;

namespace Com.Torsatra.ServiceManager.BaseUI.Property
{
    /// <summary>
    /// How one property of a report object is shown: its captions, formatters and templates. A
    /// formatter left null means the property shows its plain value.
    /// </summary>
    public interface IPropertyDescriptor
    {
        IServersTextFormatter DisplayTextFormatter { get; }

        IServersTextFormatter DescriptionFormatter { get; }

        IServersTextFormatter OrderedCategoryTextFormatter { get; }

        IValuePropertyFormatter<object> ValueFormatter { get; }

        IValuePropertyFormatter<string> ValueDescriptionFormatter { get; }

        IValuePropertyFormatter<Color?> ColorFormatter { get; }

        IValuePropertyFormatter<FontStyle?> FontStyleFormatter { get; }

        IValuePropertyFormatter<Image> IconFormatter { get; }

        IValuePropertyFormatter<ProgressValue> ProgressValueFormatter { get; }

        bool IsMemo { get; }

        bool IsHtml { get; }

        /// <summary>
        /// Whether the value description is HTML text.
        /// </summary>
        bool IsValueDescriptionHtml { get; }

        bool IsRightIcon { get; }

        bool IsSparkline { get; }

        /// <summary>
        /// Relative pack path of the XAML resource dictionary holding the templates.
        /// </summary>
        string ResourcesPath { get; }

        string ValueTemplateKey { get; }

        string ValueDescriptionTemplateKey { get; }
    }
}
