using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common
{
    /// <summary>
    /// A user of the server of any type (player, affiliate, admin) as editors refer to him: the
    /// name, full name, id and the id of his type.
    /// </summary>
    public class BLUser
    {
        public BLUser(IServer server)
        {
            Server = server;
        }

        public IServer Server { get; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public BLBaseGUID Guid { get; set; }

        public BLBaseGUID UserType { get; set; }

        /// <summary>
        /// The nickname of a player; null for other users.
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// The short ID of a player; null for other users.
        /// </summary>
        public ShortId ShortId { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
