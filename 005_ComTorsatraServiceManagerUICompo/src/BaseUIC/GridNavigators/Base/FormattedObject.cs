/*
 * Pairs a grid cell's raw value with its display form, so the cell can show formatted text while
 * equality, hashing, ordering and numeric conversion use the raw value where it allows that.
 * Equality and ordering use the raw value when it is IEquatable<T> or IComparable. Two LinkValue
 * instances are compared that way only when both inner values are IComparable; otherwise the
 * formatted values decide. FormattedObjectUtils closes the generic over a Type given at run time,
 * builds instances through Activator and unwraps any IFormattedObject back to its raw value.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    internal class FormattedObject<T> : IFormattedObject, IEquatable<FormattedObject<T>>,IComparable, IComparable<FormattedObject<T>>, IConvertible
    {
        private readonly T value;
        private readonly object formattedValue;
        /// <summary>
        /// Holds formattedValue.ToString() once at construction, or null when there is no formatted
        /// value; ToString() returns it.
        /// </summary>
        private readonly string text;

        public FormattedObject(T value, object formattedValue)
        {
            this.value = value;
            this.formattedValue = formattedValue;
            text = formattedValue != null ? formattedValue.ToString() : null;
        }

        /// <summary>
        /// Explicit implementations, so code that does not know T, such as
        /// FormattedObjectUtils.GetValue, reads both values through IFormattedObject.
        /// </summary>
        object IFormattedObject.Value => value;

        object IFormattedObject.FormattedValue => formattedValue;

        public bool Equals(FormattedObject<T> other)
        {
            if (other == null)
            {
                return false;
            }
            if(ReferenceEquals(this, other))  
            {
                return true;
            }

            // o is null when value is null or its type is not IEquatable<T>; equality then falls
            // to object.Equals on the formatted values, so two null formatted values are equal.
            var o = value as IEquatable<T>;
            if (o == null)
            {
                return Equals(formattedValue, other.formattedValue);
            }
            var otherValue = other.value; 
            // Both values are LinkValue: the raw comparison is used only if both inner Values are
            // IComparable; otherwise control reaches the formatted comparison at the end.
            if (value is LinkValue valueLV
                && otherValue is LinkValue otherValueLV)
            {
                if (valueLV.Value is IComparable && otherValueLV.Value is IComparable)
                {
                    return o.Equals(other.value);
                }
            }
            else
            {
                // Any pair that is not two LinkValue instances is compared by raw value alone.
                return o.Equals(other.value);
            }
            return Equals(formattedValue, other.formattedValue);
        }

        /// <summary>
        /// DBNull becomes null, so CompareTo(object) treats it as a missing object; any other
        /// object that is not a FormattedObject&lt;T&gt; throws InvalidCastException.
        /// </summary>
        private static FormattedObject<T> Cast(object obj)
        {
            if(obj is DBNull)
                return null;
            return (FormattedObject<T>) obj;
        }

        public override bool Equals(object other)
        {
            if(other== null)
            {
                return false;
            }
            // The exact type check keeps Cast from throwing, and FormattedObject<int> never equals
            // FormattedObject<long>.
            if(other.GetType() != GetType())
            {
                return false;
            }
            return Equals(Cast(other));
        }

        public override int GetHashCode()
        {
            // Values that are not IEquatable<T> are hashed by their formatted form, matching Equals.
            if (!(value is IEquatable<T>))
                return formattedValue == null ? 0 : formattedValue.GetHashCode();
            // value is non-null here, because a null value fails the is test above.
            return value.GetHashCode();
        }

        public int CompareTo(FormattedObject<T> other)
        {
            // A missing object (null or DBNull) sorts before any present one.
            if (other == null)
            {
                return 1;
            }
            if (value is IComparable c)
            {
                var otherValue = other.value; 
                if (value is LinkValue valueLV
                    && otherValue is LinkValue otherValueLV)
                {
                    if (valueLV.Value is IComparable && otherValueLV.Value is IComparable)
                    {
                        // Both sides are LinkValue with comparable inner values; the boxed other
                        // raw value goes to the raw value's CompareTo.
                        return c.CompareTo(other.value);
                    }
                }
                else
                {
                    return c.CompareTo(other.value);
                }
            }
            // Reached when the raw values could not decide. A null formatted value sorts before a
            // present one; two nulls give 0 at the end, since null is not IComparable.
            if (formattedValue == null && other.formattedValue != null)
            {
                return -1;
            }
            // For example, formatted strings "abc" and "abd" give a negative result; a formatted
            // value that is not IComparable counts as equal to anything.
            if(formattedValue is IComparable fc)
            {
                return fc.CompareTo(other.formattedValue);
            }
            return 0;
        }

        /// <summary>
        /// A DBNull argument is treated like null and gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo(Cast(obj));
        }

        public override string ToString()
        {
            return text ?? string.Empty;
        }

        TypeCode IConvertible.GetTypeCode()
        {
            return TypeCode.Object;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This and the numeric conversions below forward to the raw value, not the formatted one;
        /// a null or non-IConvertible value gives 0. Range rules are the raw value's own, so an int
        /// 40000 turned into Int16 throws OverflowException.
        /// </summary>
        short IConvertible.ToInt16(IFormatProvider provider)
        {
            if (!(value is IConvertible c))
                return 0;
            return c.ToInt16(provider);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            if (!(value is IConvertible c))
                return 0;
            return c.ToUInt16(provider);
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            if (!(value is IConvertible c))
                return 0;
            return c.ToInt32(provider);
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {

            if (!(value is IConvertible c))
                return 0;
            return c.ToUInt32(provider);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            if (!(value is IConvertible c))
                return 0;
            return c.ToInt64(provider);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            if (!(value is IConvertible c))
                return 0;
            return c.ToUInt64(provider);
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            if (!(value is IConvertible c))
                return 0;
            return c.ToSingle(provider);
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            if (!(value is IConvertible c))
                return 0;
            return c.ToDouble(provider);
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            if (!(value is IConvertible c))
                return 0;
            return c.ToDecimal(provider);
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Converts the raw value: for 5 formatted as "5 pcs", ToString() gives "5 pcs" but this
        /// gives "5".
        /// </summary>
        string IConvertible.ToString(IFormatProvider provider)
        {
            return Convert.ToString(value, provider) ?? string.Empty;
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Public entry point for building and unwrapping the internal FormattedObject&lt;T&gt; by
    /// Type.
    /// </summary>
    public static class FormattedObjectUtils
    {
        public static Type GetFormattedObjectInnerType(Type type)
        {
            // For a closed FormattedObject<X>, the type argument X goes to
            // PropDescWrapper.GetInnerType; any other type is returned unchanged.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(FormattedObject<>))
                return PropDescWrapper.GetInnerType(type.GetGenericArguments()[0]);
            return type;
        }

        public static Type GetFormattedObjectGenericType(Type type)
        {
            return typeof(FormattedObject<>).MakeGenericType(type);
        }
        
        /// <summary>
        /// Calls the two-argument constructor by reflection, so value has to fit type or no
        /// matching constructor is found.
        /// </summary>
        public static object CreateFormattedObject(Type type, object value, object formattedValue)
        {
            return Activator.CreateInstance(GetFormattedObjectGenericType(type), value, formattedValue);
        }

        /// <summary>
        /// Non-wrapped values, null included, are returned as they are.
        /// </summary>
        public static object GetValue(object value)
        {
            if (value is IFormattedObject formatted)
                return formatted.Value;
            return value;
        }
    }
}
