using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The remote systems (game aggregators) a server is joined to.
    /// </summary>
    public class BLRemoteSystemsConfig
    {
        public BLRemoteSystemsConfig(IEnumerable<TRemoteSystem> transport)
        {
            RemoteSystems = (transport ?? new TRemoteSystem[0])
                .Select(system => new BLRemoteSystemInfo(system.guid.GetBaseGUID(), system.name, system.face))
                .ToList();
        }

        public IReadOnlyList<BLRemoteSystemInfo> RemoteSystems { get; }
    }

    /// <summary>
    /// One remote system: its id, its name and the site (face) it serves.
    /// </summary>
    public class BLRemoteSystemInfo
    {
        public BLRemoteSystemInfo(BLBaseGUID remoteSystemId, string remoteSystemName, string face)
        {
            RemoteSystemId = remoteSystemId;
            RemoteSystemName = remoteSystemName;
            Face = face;
        }

        public BLBaseGUID RemoteSystemId { get; }

        public string RemoteSystemName { get; }

        public string Face { get; }
    }
}
