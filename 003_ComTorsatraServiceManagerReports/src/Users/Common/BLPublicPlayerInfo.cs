using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common
{
    /// <summary>
    /// What anyone may see of a player: account, status and the date a suspended player is
    /// reactivated on.
    /// </summary>
    [Serializable]
    public class BLPublicPlayerInfo
    {
        public BLPublicPlayerInfo(TPublicPlayerInfo transport, IServer server)
        {
            Guid = transport.guid.GetBaseGUID();
            Account = transport.account;
            StatusId = transport.status.GetBaseGUID();
            ReactivationDate = transport.reactivationDate;
        }

        public BLBaseGUID Guid { get; }

        public string Account { get; }

        public BLBaseGUID StatusId { get; }

        public DateTime? ReactivationDate { get; }
    }
}
