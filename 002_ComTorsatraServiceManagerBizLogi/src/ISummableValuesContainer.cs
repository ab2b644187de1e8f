/*
 * Holds a read-only list of summable values; such types also count as summable.
 */
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface ISummableValuesContainer
    {
        IReadOnlyList<ISummableValue> Values { get; }
    }
}
