using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Common.Dictionaries
{
    /// <summary>
    /// Texts of the items of the server's dictionaries.
    /// </summary>
    public static class DictionaryUtils
    {
        /// <summary>
        /// The names of the items, one line each, in the order given; an id the dictionary does not
        /// hold shows as itself, and no ids give an empty text.
        /// </summary>
        public static string GetMultiLineString(string dictionaryId, IServer server, TGuid[] ids)
        {
            var dictionary = AllDictionaries.Instance.GetDictionary(dictionaryId, server);
            return ids.GetGUIDsList()
                .Select(id => dictionary.ContainsKey(id) ? dictionary[id] : id.Value)
                .GetMultiLineString();
        }
    }
}
