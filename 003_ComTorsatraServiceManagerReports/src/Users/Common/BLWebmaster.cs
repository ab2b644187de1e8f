/*
 * Holds a webmaster account read from its transport and writes it back; only IdentifyName can
 * change after creation.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common
{
    /// <summary>
    /// An affiliate (webmaster) account: its login and status. A new one has neither until they
    /// are typed in.
    /// </summary>
    [Serializable]
    public class BLWebmaster : ITransportable<TWebmaster>
    {
        public BLWebmaster(IServer server)
        {
            Server = server;
        }

        /// <summary>
        /// Chains to the server constructor, then reads the id, the login and the status.
        /// </summary>
        public BLWebmaster(TWebmaster transport, IServer server)
            : this(server)
        {
            Guid = transport.guid.GetBaseGUID();
            IdentifyName = transport.login;
            StatusId = transport.status.GetBaseGUID();
        }

        public IServer Server { get; }

        public BLBaseGUID Guid { get; }

        /// <summary>
        /// The affiliate's login.
        /// </summary>
        public string IdentifyName { get; set; }

        /// <summary>
        /// Always the same value as IdentifyName.
        /// </summary>
        public string Account => IdentifyName;

        public BLBaseGUID StatusId { get; }

        public string GetCaption()
        {
            // The caption is the login after a fixed prefix, so login shop1 gives "Affiliate
            // shop1".
            return "Affiliate " + IdentifyName;
        }

        public TWebmaster CreateTransport()
        {
            // Ids are turned back into transport form by BLHelper.PrepareGuid.
            return new TWebmaster { guid = BLHelper.PrepareGuid(Guid), login = IdentifyName, status = BLHelper.PrepareGuid(StatusId) };
        }

        public override string ToString()
        {
            return IdentifyName;
        }
    }
}
