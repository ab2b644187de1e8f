using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A report value shown as a link when Showlink is set, for instance a count that opens the
    /// counted objects. It sorts and compares by its inner value.
    /// </summary>
    [Serializable]
    public class LinkValue : ILinkValue, IComparable, IEquatable<LinkValue>
    {
        public LinkValue(object value, bool showlink)
        {
            Value = value;
            Showlink = showlink;
        }

        public object Value { get; }

        public bool Showlink { get; }

        /// <summary>
        /// Compares the inner values; a value that is not comparable counts as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            var otherValue = obj is LinkValue other ? other.Value : obj;
            if (Value == null)
            {
                return otherValue == null ? 0 : -1;
            }

            return Value is IComparable comparable && otherValue != null ? comparable.CompareTo(otherValue) : 0;
        }

        public bool Equals(LinkValue other)
        {
            return other != null && Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LinkValue);
        }

        public override int GetHashCode()
        {
            return Value?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return Value?.ToString() ?? string.Empty;
        }
    }
}
