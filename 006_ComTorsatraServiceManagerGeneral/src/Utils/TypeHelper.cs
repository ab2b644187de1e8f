using System;
using System.ComponentModel;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Reflection helpers: numeric types, property values by name and value conversion.
    /// </summary>
    public static class TypeHelper
    {
        /// <summary>
        /// True for the built-in integer and floating point types and their nullable forms.
        /// </summary>
        public static bool IsNumeric(Type type)
        {
            if (type == null)
            {
                return false;
            }

            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
            {
                return false;
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The value of the public instance property named propertyName, or null when the type has no such property.
        /// </summary>
        public static object GetPropertyValue(Type type, string propertyName, object obj)
        {
            var property = propertyName == null ? null : type.GetProperty(propertyName);
            return property?.GetValue(obj);
        }

        /// <summary>
        /// Converts the value to the given type: null stays null, a value already of that type is returned as is,
        /// enums and nullable types are unwrapped, and other values go through their TypeConverter or IConvertible.
        /// </summary>
        public static object ChangeType(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }

            var targetType = Nullable.GetUnderlyingType(type) ?? type;
            if (targetType.IsEnum)
            {
                return value is string text ? Enum.Parse(targetType, text) : Enum.ToObject(targetType, value);
            }

            var converter = TypeDescriptor.GetConverter(targetType);
            if (converter.CanConvertFrom(value.GetType()))
            {
                return converter.ConvertFrom(value);
            }

            return Convert.ChangeType(value, targetType);
        }
    }
}
