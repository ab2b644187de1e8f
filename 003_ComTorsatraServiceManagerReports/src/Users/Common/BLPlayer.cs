using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common
{
    /// <summary>
    /// A player as rows name him: account (login), nickname, short ID and status.
    /// </summary>
    [Serializable]
    public class BLPlayer
    {
        public BLPlayer(TPlayer transport, IServer server)
        {
            Server = server;
            Guid = transport.guid.GetBaseGUID();
            Account = transport.account;
            Nickname = transport.nickname;
            ShortId = new ShortId(transport.shortId);
            StatusId = transport.status.GetBaseGUID();
        }

        public IServer Server { get; }

        public BLBaseGUID Guid { get; }

        public string Account { get; }

        /// <summary>
        /// The name the player is known by in the back office: his account.
        /// </summary>
        public string IdentifyName => Account;

        public string Nickname { get; }

        public ShortId ShortId { get; }

        public BLBaseGUID StatusId { get; }

        /// <summary>
        /// The player as a transport names him to the server.
        /// </summary>
        public TPlayer GetPlayer()
        {
            return new TPlayer
            {
                guid = BLHelper.PrepareGuid(Guid),
                account = Account,
                nickname = Nickname,
                shortId = ShortId?.Value,
                status = BLHelper.PrepareGuid(StatusId)
            };
        }

        public override string ToString()
        {
            return Account;
        }
    }
}
