/*
 * Money value that adds to another, clones with a new amount, formats, compares, and reports its
 * type, zero state and decimal value.
 */
using System;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface IMoney: ICloneable, IComparable, IFormattable
    {
        IMoney Add(IMoney money);

        IComparable MoneyType { get; }

        bool IsZero { get; }

        string ToString(IFormatProvider provider);

        IMoney Clone(decimal value);

        decimal Value { get; }
    }
}
