using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common
{
    /// <summary>
    /// A player's short numeric id, as the reports show it; it sorts by its number and shows
    /// nothing when the player has none.
    /// </summary>
    [Serializable]
    public class ShortId : IComparable
    {
        public ShortId(int? value)
        {
            Value = value;
        }

        public int? Value { get; }

        public int CompareTo(object obj)
        {
            return Nullable.Compare(Value, (obj as ShortId)?.Value);
        }

        public override bool Equals(object obj)
        {
            return obj is ShortId other && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value?.ToString() ?? string.Empty;
        }
    }
}
