/*
 * Value with a Key that can be added to another, divided by a count, compared and formatted.
 */
using System;
namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface ISummableValue: IComparable, IFormattable
    {
        ISummableValueKey Key { get; }

        ISummableValue Add(ISummableValue value);

        ISummableValue Divide(int count);
    }
}
