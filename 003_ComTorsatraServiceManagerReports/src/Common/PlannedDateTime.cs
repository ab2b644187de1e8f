using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common
{
    /// <summary>
    /// A date that has happened, or one only planned, which reports show greyed.
    /// </summary>
    [Serializable]
    public class PlannedDateTime : IComparable
    {
        public PlannedDateTime(DateTime value, bool planned)
        {
            Value = value;
            Planned = planned;
        }

        public DateTime Value { get; }

        public bool Planned { get; }

        public int CompareTo(object obj)
        {
            return obj is PlannedDateTime other ? Value.CompareTo(other.Value) : 1;
        }

        public override string ToString()
        {
            return Value.ToString("g");
        }
    }
}
