using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;

namespace Com.Torsatra.ServiceManager.Reports.Common.UploadFilter
{
    /// <summary>
    /// Gives a filter field (an UploadFilterData) the player value it filters on; it starts empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class QueryFilterSelectorAttribute : FilterSelectorAttribute
    {
        public QueryFilterSelectorAttribute(QueryFilterTypeKey key)
        {
            Key = key;
        }

        public QueryFilterTypeKey Key { get; }

        public override object CreateSelector(Type fieldType, IServer server)
        {
            return Activator.CreateInstance(fieldType, Key);
        }
    }
}
