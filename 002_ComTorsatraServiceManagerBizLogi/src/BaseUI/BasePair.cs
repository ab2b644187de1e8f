using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A from-to pair of values; either end may be missing.
    /// </summary>
    [Serializable]
    public class BasePair<T> : ICloneable
        where T : struct
    {
        public BasePair(T? from, T? to)
        {
            From = from;
            To = to;
        }

        public T? From { get; set; }

        public T? To { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
