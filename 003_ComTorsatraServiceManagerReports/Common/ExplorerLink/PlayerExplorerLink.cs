using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

namespace Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink
{
    /// <summary>
    /// A player shown by login; as a link it opens the player explorer for the player.
    /// </summary>
    [Serializable]
    public class PlayerExplorerLink : ExplorerLink
    {
        public PlayerExplorerLink(BLBaseGUID playerId, string login, bool showlink)
            : base(playerId, login, showlink)
        {
        }

        /// <summary>
        /// The player shown by his account.
        /// </summary>
        public PlayerExplorerLink(BLPublicPlayerInfo player, bool showlink)
            : base(player?.Guid, player?.Account, showlink)
        {
        }

        /// <summary>
        /// The player shown by his account.
        /// </summary>
        public PlayerExplorerLink(BLPlayer player)
            : this(player, player?.IdentifyName)
        {
        }

        /// <summary>
        /// The player shown by the name given.
        /// </summary>
        public PlayerExplorerLink(BLPlayer player, string name)
            : base(player?.Guid, name, true)
        {
        }
    }
}
