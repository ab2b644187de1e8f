using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// Values of different keys (e.g. amounts in several wallets) in one cell: values of one key
    /// are added together, and the cell shows each sum.
    /// </summary>
    [Serializable]
    public class SummableValues<T> : ISummableValuesContainer, IComparable, IFormattable
        where T : ISummableValue
    {
        private readonly List<ISummableValue> values = new List<ISummableValue>();

        public SummableValues(IEnumerable<T> values)
        {
            foreach (var value in values ?? Enumerable.Empty<T>())
            {
                Add(value);
            }
        }

        public IReadOnlyList<ISummableValue> Values => values;

        /// <summary>
        /// Adds the value to the value of its key, or as a new one.
        /// </summary>
        public void Add(ISummableValue value)
        {
            var index = values.FindIndex(existing => Equals(existing.Key, value.Key));
            if (index < 0)
            {
                values.Add(value);
            }
            else
            {
                values[index] = values[index].Add(value);
            }
        }

        public int CompareTo(object obj)
        {
            return string.Compare(ToString(), obj?.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Each sum as the format provider writes it (money by the server's wallet codes).
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return string.Join("; ", values.Select(value => value.ToString(format, formatProvider)));
        }

        public override string ToString()
        {
            return ToString(null, null);
        }
    }
}
