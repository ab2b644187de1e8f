using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common
{
    /// <summary>
    /// The base of the repositories that call one server for an editor: the server and its
    /// constants.
    /// </summary>
    public abstract class BaseRepository
    {
        protected readonly IServer server;

        protected BaseRepository(IServer server)
        {
            this.server = server;
        }

        protected BLConstants Constants => SessionDataCache.Instance[server].Constants;
    }
}
