using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.Reports.Base.Property
{
    /// <summary>
    /// How report properties whose values are of type T are shown; a subclass configures it in
    /// its constructor through the Has... methods. What it leaves unset shows the plain value.
    /// </summary>
    public abstract class ReportPropertyDescriptor<T> : IPropertyDescriptor
    {
        private const string SourceFolder = "src";

        public IServersTextFormatter DisplayTextFormatter { get; private set; }

        public IServersTextFormatter DescriptionFormatter { get; private set; }

        public IServersTextFormatter OrderedCategoryTextFormatter { get; private set; }

        public IValuePropertyFormatter<object> ValueFormatter { get; private set; }

        public IValuePropertyFormatter<string> ValueDescriptionFormatter { get; private set; }

        public IValuePropertyFormatter<Color?> ColorFormatter { get; private set; }

        public IValuePropertyFormatter<FontStyle?> FontStyleFormatter { get; private set; }

        public IValuePropertyFormatter<Image> IconFormatter { get; private set; }

        public IValuePropertyFormatter<ProgressValue> ProgressValueFormatter { get; private set; }

        public bool IsMemo { get; private set; }

        public bool IsHtml { get; private set; }

        public bool IsValueDescriptionHtml { get; private set; }

        public bool IsRightIcon { get; private set; }

        public bool IsSparkline { get; private set; }

        public string ResourcesPath { get; private set; }

        public string ValueTemplateKey { get; private set; }

        public string ValueDescriptionTemplateKey { get; private set; }

        /// <summary>
        /// Shows each value as format makes it; a null value shows as empty.
        /// </summary>
        protected void HasValueFormatter<TResult>(Func<T, TResult> format)
        {
            ValueFormatter = new TypedValueFormatter<TResult>(format);
        }

        /// <summary>
        /// The XAML resource dictionary that holds the templates, by its file name in the folder of
        /// the descriptor's source file (callerFilePath, which the compiler fills in); the path is
        /// kept relative to the part's source folder, e.g. "Common/Folder/Resources.xaml".
        /// </summary>
        protected void HasResourceName(string resourceName, [CallerFilePath] string callerFilePath = null)
        {
            // The path may come from a build on another system, so both separators are taken.
            var path = (callerFilePath ?? string.Empty).Replace('\\', '/');
            var folder = path.Substring(0, Math.Max(0, path.LastIndexOf('/')));
            foreach (var root in new[] { "/" + SourceFolder + "/", "/Reports/Reports/" })
            {
                var index = folder.LastIndexOf(root, StringComparison.Ordinal);
                if (index >= 0)
                {
                    folder = folder.Substring(index + root.Length);
                    break;
                }
            }

            ResourcesPath = folder.Length == 0 ? resourceName : folder + "/" + resourceName;
        }

        protected void HasValueTemplateKey(string templateKey)
        {
            ValueTemplateKey = templateKey;
        }

        protected void HasValueDescriptionTemplateKey(string templateKey)
        {
            ValueDescriptionTemplateKey = templateKey;
        }

        private class TypedValueFormatter<TResult> : IValuePropertyFormatter<object>
        {
            private readonly Func<T, TResult> format;

            public TypedValueFormatter(Func<T, TResult> format)
            {
                this.format = format;
            }

            public object Format(object value, object context)
            {
                return value is T typed ? format(typed) : FormatNull(context);
            }

            public object FormatNull(object context)
            {
                return null;
            }
        }
    }
}
