using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks
{
    /// <summary>
    /// Gets what the links of a message may lead to on the server.
    /// </summary>
    public class InternalLinksDataService
    {
        private readonly IServer server;

        public InternalLinksDataService(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// The game types of the server's session data, by name.
        /// </summary>
        public Task<InternalLinksData> Load()
        {
            var games = SessionDataCache.Instance[server].GamesConfig.PokerGameTypesDictionary.Values.OrderBy(name => name).ToList();
            return Task.FromResult(new InternalLinksData(games));
        }
    }
}
