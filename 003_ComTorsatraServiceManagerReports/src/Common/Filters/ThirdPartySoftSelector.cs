using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    /// <summary>
    /// A filter's choice of the third-party software (HUDs, bots, helpers) the server knows; none
    /// chosen leaves the field out.
    /// </summary>
    [Serializable]
    public class ThirdPartySoftSelector : ListSelector
    {
        public const string THIRD_PARTY_SOFT_DICTIONARY = "DYID_THIRD_PARTY_SOFT";

        public ThirdPartySoftSelector(SelectorParameters parameters)
            : base(AllDictionaries.Instance.GetDictionary(THIRD_PARTY_SOFT_DICTIONARY, parameters.Server)
                .Select(item => new KeyValuePair<object, string>(item.Key, item.Value)), false)
        {
        }
    }
}
