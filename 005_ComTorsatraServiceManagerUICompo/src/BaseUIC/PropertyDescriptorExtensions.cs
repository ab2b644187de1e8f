/*
 * Turns a property descriptor's optional formatters into display text, category text,
 * descriptions, colours, font styles, images, progress and values. These can be produced for one
 * server or for a list of servers. The text getters fall back to the DescWrapper's name, category
 * or description when the descriptor, its formatter or the formatted result is null. Single-server
 * overloads wrap the server in a one-element array and call the list form. The value getters route
 * through Format, which handles a missing formatter, null values and blank strings in one place.
 */
using System.Collections.Generic;
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public static class PropertyDescriptorExtensions
    {
        /// <summary>
        /// A null descriptor is tolerated because the list overload uses null-conditional access.
        /// descWrapper is dereferenced only when the fallback is needed.
        /// </summary>
        public static string GetDescriptionText(this IPropertyDescriptor propertyDescriptor, DescWrapper descWrapper, IReadOnlyList<IServer> servers)
        {
            return propertyDescriptor.GetDescriptionText(servers) ?? descWrapper.DescriptionText;
        }
        
        public static string GetDescriptionText(this IPropertyDescriptor propertyDescriptor, IServer server)
        {
            return propertyDescriptor.GetDescriptionText(new[] { server });
        }
        
        /// <summary>
        /// Returns null, with no fallback, when the descriptor or its DescriptionFormatter is null.
        /// </summary>
        public static string GetDescriptionText(this IPropertyDescriptor propertyDescriptor, IReadOnlyList<IServer> servers)
        {
            return propertyDescriptor?.DescriptionFormatter?.Format(servers);
        }
        
        public static string GetDescriptionText(this IPropertyDescriptor propertyDescriptor, DescWrapper descWrapper, IServer server)
        {
            return propertyDescriptor.GetDescriptionText(descWrapper, new[] { server });
        }

        public static string GetOrderedCategoryText(this IPropertyDescriptor propertyDescriptor, DescWrapper descWrapper, IReadOnlyList<IServer> servers)
        {
            // A null descriptor, a null formatter or a null formatted result all select
            // descWrapper.CategoryName.
            return propertyDescriptor?.OrderedCategoryTextFormatter?.Format(servers) ?? descWrapper.CategoryName;
        }

        public static string GetOrderedCategoryText(this IPropertyDescriptor propertyDescriptor, DescWrapper descWrapper, IServer server)
        {
            return propertyDescriptor.GetOrderedCategoryText(descWrapper, new[] { server });
        }
        
        public static string GetDisplayText(this IPropertyDescriptor propertyDescriptor, DescWrapper descWrapper, IReadOnlyList<IServer> servers)
        {
            return propertyDescriptor?.DisplayTextFormatter?.Format(servers) ?? descWrapper.DisplayName;
        }
        
        public static string GetDisplayText(this IPropertyDescriptor propertyDescriptor, DescWrapper descWrapper, IServer server)
        {
            return propertyDescriptor.GetDisplayText(descWrapper, new[] { server });
        }
        
        /// <summary>
        /// ColorFormatter is read directly, so a null descriptor throws here. A null formatter
        /// gives null through Format.
        /// </summary>
        public static Color? GetColor(this IPropertyDescriptor propertyDescriptor, object value, object context)
        {
            return Format(propertyDescriptor.ColorFormatter, value, context);
        }

        public static System.Drawing.FontStyle? GetFontStyle(this IPropertyDescriptor propertyDescriptor, object value, object context)
        {
            var propertyDescriptorFontStyleFormatter = propertyDescriptor.FontStyleFormatter;
            if (propertyDescriptorFontStyleFormatter == null)
            {
                return null;
            }

            return Format(propertyDescriptorFontStyleFormatter, value, context);
        }

        public static string GetValueDescription(this IPropertyDescriptor propertyDescriptor, object value, object context)
        {
            return Format(propertyDescriptor.ValueDescriptionFormatter, value, context);
        }
        
        public static System.Drawing.Image GetImage(this IPropertyDescriptor propertyDescriptor, object value, object context)
        {
            return Format(propertyDescriptor.IconFormatter, value, context);
        }

        public static decimal? GetProgress(this IPropertyDescriptor propertyDescriptor, object value)
        {
            // No context is passed. The null-conditional yields null both when no formatter exists
            // and when it produces no ProgressValue.
            return Format(propertyDescriptor.ProgressValueFormatter, value, null)?.Progress;
        }

        public static object GetValue(this IPropertyDescriptor propertyDescriptor, object value, object context)
        {
            // The explicit cast needs ValueFormatter's runtime object to implement
            // IValuePropertyFormatter<object>, otherwise it throws InvalidCastException. A null
            // formatter casts to null and yields null.
            return Format((IValuePropertyFormatter<object>)propertyDescriptor.ValueFormatter, value, context);
        }

        /// <summary>
        /// A null value goes to FormatNull instead of Format. The method returns default(T), which
        /// is null for reference and nullable types, when the formatter is missing or when the
        /// result is a null, empty or whitespace-only string. For example, a formatter that yields
        /// " " gives null, so the callers' ?? fallbacks apply.
        /// </summary>
        public static T Format<T>(IValuePropertyFormatter<T> formatter, object value, object context)
        {
            if (formatter == null)
            {
                return default;
            }

            var formattedValue = value != null 
                ? formatter.Format(value, context) 
                : formatter.FormatNull(context);

            if (formattedValue is string formattedText
                && string.IsNullOrWhiteSpace(formattedText))
            {
                return default;
            }

            return formattedValue;
        }

        /// <summary>
        /// True only when the wrapper declares an edit mask and that mask equals
        /// EditMaskKeys.Password.
        /// </summary>
        public static bool IsSecurePassword(this DescWrapper propDesc)
        {
            return propDesc.HasEditMask && propDesc.EditMask == EditMaskKeys.Password;
        }
    }
}
