using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.Dictionaries
{
    /// <summary>
    /// The dictionaries of one server: those it sends (DYID_*) and those built from its session
    /// data (SYNTH_*), each mapping ids to names.
    /// </summary>
    public class ServerDictionaries
    {
        public const string SYNTH_COUNTRIES = "SYNTH_COUNTRIES";

        /// <summary>
        /// The languages, keyed by their codes, so a choice among them is made from the session
        /// data's languages (TLConverter.GetTypesSelector), not from this.
        /// </summary>
        public const string SYNTH_LANGUAGES = "SYNTH_LANGUAGES";

        private readonly Dictionary<string, GUIDDictionary> dictionaries = new Dictionary<string, GUIDDictionary>();

        public ServerDictionaries(IServer server, IEnumerable<TDictionary> serverDictionaries, IEnumerable<TEntityItem> countries)
        {
            Server = server;
            foreach (var dictionary in serverDictionaries ?? Enumerable.Empty<TDictionary>())
            {
                dictionaries[dictionary.id] = Create(dictionary.id, dictionary.items);
            }

            dictionaries[SYNTH_COUNTRIES] = Create(SYNTH_COUNTRIES, countries);
        }

        public IServer Server { get; }

        /// <summary>
        /// The dictionary with the id; an id the server does not know throws.
        /// </summary>
        public GUIDDictionary GetDictionary(string dictionaryId)
        {
            if (!dictionaries.TryGetValue(dictionaryId, out var dictionary))
            {
                throw new TorsatraException($"The server {Server} has no dictionary {dictionaryId}.");
            }

            return dictionary;
        }

        private GUIDDictionary Create(string dictionaryId, IEnumerable<TEntityItem> items)
        {
            var dictionary = new GUIDDictionary(Server, dictionaryId);
            foreach (var item in items ?? Enumerable.Empty<TEntityItem>())
            {
                dictionary[item.guid.GetBaseGUID()] = item.name;
            }

            return dictionary;
        }
    }
}
