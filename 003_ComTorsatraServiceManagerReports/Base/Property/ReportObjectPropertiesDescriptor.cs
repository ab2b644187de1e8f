using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Base.Property
{
    /// <summary>
    /// How the rows of one report type (T) are shown: a subclass says in Configure, property by
    /// property, how each value is formatted, coloured and laid out. ReflectionManager finds it by
    /// its row type.
    /// </summary>
    public abstract class ReportObjectPropertiesDescriptor<T> : IObjectPropertiesDescriptor
    {
        private Dictionary<string, IPropertyDescriptor> properties;
        private bool doNotCollapseRow;

        public Type ObjectType => typeof(T);

        public IObjectFormatter<Color?> ColorFormatter => null;

        public bool DoNotCollapseRow
        {
            get
            {
                EnsureConfigured();
                return doNotCollapseRow;
            }
        }

        /// <summary>
        /// Says how the properties are shown, through WithProperty; runs once, on first use.
        /// </summary>
        public abstract void Configure();

        public IPropertyDescriptor GetPropertyDescriptor(string propertyName)
        {
            EnsureConfigured();
            return properties.TryGetValue(propertyName, out var descriptor) ? descriptor : null;
        }

        private void EnsureConfigured()
        {
            if (properties == null)
            {
                properties = new Dictionary<string, IPropertyDescriptor>();
                Configure();
            }
        }

        /// <summary>
        /// The descriptor of the property the expression reads, to be configured.
        /// </summary>
        protected PropertyDescriptorBuilder<TValue> WithProperty<TValue>(Expression<Func<T, TValue>> property)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            var builder = new PropertyDescriptorBuilder<TValue>();
            properties[name] = builder;
            return builder;
        }

        /// <summary>
        /// The property is shown as the descriptor of its values' type shows them.
        /// </summary>
        protected void WithProperty<TValue>(Expression<Func<T, TValue>> property, ReportPropertyDescriptor<TValue> descriptor)
        {
            properties[((MemberExpression)property.Body).Member.Name] = descriptor;
        }

        /// <summary>
        /// Rows keep their full height instead of collapsing long text.
        /// </summary>
        protected void HasDoNotCollapseRow()
        {
            doNotCollapseRow = true;
        }

        /// <summary>
        /// The server's (UTC) time in the user's time zone.
        /// </summary>
        protected static DateTime GetLocalDateTime(DateTime serverDateTime)
        {
            return TimeZoneManager.Instance.GetLocal(serverDateTime) ?? serverDateTime;
        }

        /// <summary>
        /// One property's descriptor as Configure builds it; the formatters get the value and the row.
        /// </summary>
        protected class PropertyDescriptorBuilder<TValue> : IPropertyDescriptor
        {
            public IServersTextFormatter DisplayTextFormatter => null;

            public IServersTextFormatter DescriptionFormatter => null;

            public IServersTextFormatter OrderedCategoryTextFormatter => null;

            public IValuePropertyFormatter<object> ValueFormatter { get; private set; }

            public IValuePropertyFormatter<string> ValueDescriptionFormatter { get; private set; }

            public IValuePropertyFormatter<Color?> ColorFormatter { get; private set; }

            public IValuePropertyFormatter<FontStyle?> FontStyleFormatter => null;

            public IValuePropertyFormatter<Image> IconFormatter => null;

            public IValuePropertyFormatter<ProgressValue> ProgressValueFormatter => null;

            public bool IsMemo { get; private set; }

            public bool IsHtml { get; private set; }

            public bool IsValueDescriptionHtml => false;

            public bool IsRightIcon => false;

            public bool IsSparkline => false;

            public string ResourcesPath { get; private set; }

            public string ValueTemplateKey { get; private set; }

            public string ValueDescriptionTemplateKey => null;

            public PropertyDescriptorBuilder<TValue> HasValueFormatter(Func<TValue, string> format)
            {
                return HasValueFormatter((value, row) => format(value));
            }

            public PropertyDescriptorBuilder<TValue> HasValueFormatter(Func<TValue, T, string> format)
            {
                ValueFormatter = new Formatter<object>((value, row) => format(value, row));
                return this;
            }

            public PropertyDescriptorBuilder<TValue> HasValueDescriptionFormatter(Func<TValue, string> format)
            {
                ValueDescriptionFormatter = new Formatter<string>((value, row) => format(value));
                return this;
            }

            public PropertyDescriptorBuilder<TValue> HasColorFormatter(Func<TValue, Color?> format)
            {
                return HasColorFormatter((value, row) => format(value));
            }

            public PropertyDescriptorBuilder<TValue> HasColorFormatter(Func<TValue, T, Color?> format)
            {
                ColorFormatter = new Formatter<Color?>(format);
                return this;
            }

            public PropertyDescriptorBuilder<TValue> AsMemo()
            {
                IsMemo = true;
                return this;
            }

            public PropertyDescriptorBuilder<TValue> AsHtml()
            {
                IsHtml = true;
                return this;
            }

            /// <summary>
            /// The XAML resource dictionary of the templates, by its file name in the folder of the
            /// descriptor's source file (callerFilePath, which the compiler fills in); the path is
            /// kept relative to the part's source folder, as ReportPropertyDescriptor keeps it.
            /// </summary>
            public PropertyDescriptorBuilder<TValue> HasResourceName(string resourceName, [CallerFilePath] string callerFilePath = null)
            {
                var path = (callerFilePath ?? string.Empty).Replace('\\', '/');
                var folder = path.Substring(0, Math.Max(0, path.LastIndexOf('/')));
                foreach (var root in new[] { "/src/", "/Reports/Reports/" })
                {
                    var index = folder.LastIndexOf(root, StringComparison.Ordinal);
                    if (index >= 0)
                    {
                        folder = folder.Substring(index + root.Length);
                        break;
                    }
                }

                ResourcesPath = folder.Length == 0 ? resourceName : folder + "/" + resourceName;
                return this;
            }

            public PropertyDescriptorBuilder<TValue> HasValueTemplateKey(string templateKey)
            {
                ValueTemplateKey = templateKey;
                return this;
            }

            /// <summary>
            /// Formats a value of TValue with its row (the context); a null value or another type
            /// formats as nothing.
            /// </summary>
            private class Formatter<TResult> : IValuePropertyFormatter<TResult>
            {
                private readonly Func<TValue, T, TResult> format;

                public Formatter(Func<TValue, T, TResult> format)
                {
                    this.format = format;
                }

                public TResult Format(object value, object context)
                {
                    return value is TValue typed ? format(typed, context is T row ? row : default) : FormatNull(context);
                }

                public TResult FormatNull(object context)
                {
                    return default;
                }
            }
        }
    }
}
