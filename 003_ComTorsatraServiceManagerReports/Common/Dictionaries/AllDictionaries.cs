using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common.Dictionaries
{
    /// <summary>
    /// The dictionaries of all servers logged in to, from their session data.
    /// </summary>
    public class AllDictionaries
    {
        private AllDictionaries()
        {
        }

        public static AllDictionaries Instance { get; } = new AllDictionaries();

        public ServerDictionaries GetDictionaries(IServer server)
        {
            return SessionDataCache.Instance[server].Dictionaries;
        }

        public GUIDDictionary GetDictionary(string dictionaryId, IServer server)
        {
            return GetDictionaries(server).GetDictionary(dictionaryId);
        }
    }
}
