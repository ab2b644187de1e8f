using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters.Initiator;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Attributes
{
    /// <summary>
    /// The kinds of initiator a filter's initiator conditions may name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class InitiatorTypesAttribute : Attribute
    {
        public InitiatorTypesAttribute(params InitiatorType[] types)
        {
            Types = types;
        }

        public IReadOnlyList<InitiatorType> Types { get; }
    }
}
