/*
 * Builds one row of the players' limits report from its transport object: the player, the face and
 * a single text listing his limits. Player is hidden from the grid and reached through PlayerLink,
 * which is also the default explorer.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using BaseUI;
    using BizLogic;
    using Base;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
    using Users.Common;
    using TransportLayer;

    /// <summary>
    /// A row of the players' limits report: a player and the limits set on him.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    internal class PlayersRestrictionsReport : BLReportBase
    {
        protected PlayersRestrictionsReport()
        {
        }

        protected PlayersRestrictionsReport(TPlayersRestriction transport, IServer server) : base(transport, server)
        {
            Player = TLConverter.GetPlayer(transport.player, server);
            Face = transport.face;
            // A null restrictions array gives an empty Limits. Each limit is shown by its name, or
            // by its type when the name is null. For example, names null and "Daily" with types
            // "A" and "B" give "A, Daily".
            Limits = string.Join(", ", (transport.restrictions ?? new TGameRestriction[0]).Select(restriction => restriction.name ?? restriction.type));
        }

        [Browsable(false)]
        public BLPlayer Player { get; }

        [CommonCategory]
        [DisplayText("Player")]
        [ShowLinkButton]
        public PlayerExplorerLink PlayerLink => new PlayerExplorerLink(Player, Player?.IdentifyName);

        [CommonCategory]
        [DisplayText("Face")]
        public string Face { get; }

        [CommonCategory]
        [DisplayText("Limits")]
        public string Limits { get; }

        public override string DefaultExplorer => nameof(PlayerLink);

        /// <summary>
        /// With a null Player the caption is just the "Limits of " prefix.
        /// </summary>
        public override string GetCaption() => "Limits of " + Player?.IdentifyName;

        public override string[] GetOrderProperties() => new[] { nameof(PlayerLink), nameof(Face), nameof(Limits) };
    }
}
