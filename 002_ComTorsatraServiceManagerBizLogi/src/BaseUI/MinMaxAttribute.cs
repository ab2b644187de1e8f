using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// The smallest and largest value the editor of a numeric property or range accepts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MinMaxAttribute : Attribute
    {
        public MinMaxAttribute(long min, long max)
        {
            Min = min;
            Max = max;
        }

        public long Min { get; }

        public long Max { get; }
    }
}
