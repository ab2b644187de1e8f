using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    /// <summary>
    /// A choice of the clients (applications) a session was played from; none chosen means all.
    /// </summary>
    [Serializable]
    public class SessionClientSelector : ListSelector
    {
        public SessionClientSelector(SelectorParameters parameters)
            : base(AllDictionaries.Instance.GetDictionary("DYID_SESSION_CLIENT", parameters.Server)
                .Select(pair => new KeyValuePair<object, string>(pair.Key, pair.Value)), false)
        {
        }
    }
}
