using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Gives a filter field (a ListSelector) the choice among the items of one of the server's
    /// dictionaries; with selectAll all of them start chosen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DictionarySelectorAttribute : FilterSelectorAttribute
    {
        public DictionarySelectorAttribute(string dictionaryId, bool selectAll = false)
        {
            DictionaryId = dictionaryId;
            SelectAll = selectAll;
        }

        public string DictionaryId { get; }

        public bool SelectAll { get; }

        public override object CreateSelector(Type fieldType, IServer server)
        {
            var dictionary = (IEnumerable<KeyValuePair<BLBaseGUID, string>>)AllDictionaries.Instance.GetDictionary(DictionaryId, server);
            return new ListSelector(dictionary.Select(item => new KeyValuePair<object, string>(item.Key, item.Value)), SelectAll);
        }
    }
}
