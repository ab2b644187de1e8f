/*
 * Cloneable pair of untyped From and To values that reports their inner type.
 */
using System;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface IPair : ICloneable
    {
        object From { get; set; }

        object To { get; set; }

        Type GetInnerType();
    }
}
