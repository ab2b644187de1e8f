/*
 * Turns a player summary transport into a single header row. Only Player and RegistrationDate are
 * stored. Account, Nickname and ShortId are read from Player on each access, so all three are null
 * together when Player is null.
 */
using System;
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo
{
    /// <summary>
    /// A player's summary in the Player Explorer: his account, nickname, short ID and the date
    /// his registration was completed (none while it is not).
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    internal class BLPlayerSummaryInfo : BLReportBase
    {
        protected BLPlayerSummaryInfo()
        {
        }

        protected BLPlayerSummaryInfo(TPlayerSummaryInfo transport, IServer server)
            : base(transport, server)
        {
            Player = TLConverter.GetPlayer(transport.player, server);
            // A missing registrationDate object yields null rather than a default DateTime.
            RegistrationDate = transport.registrationDate?.value;
        }

        /// <summary>
        /// The player.
        /// </summary>
        [Browsable(false)]
        public BLPlayer Player { get; }

        [CommonCategory]
        [DisplayText("Player")]
        [ShowLinkButton]
        public PlayerExplorerLink Account => Player == null ? null : new PlayerExplorerLink(Player);

        [CommonCategory]
        [DisplayText("Nickname")]
        public string Nickname => Player?.Nickname;

        [CommonCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        public ShortId ShortId => Player?.ShortId;

        [CommonCategory]
        [DisplayText("Registered")]
        public DateTime? RegistrationDate { get; }

        public override string DefaultExplorer => nameof(Account);

        /// <summary>
        /// With a null Player the caption is just the "Player " prefix.
        /// </summary>
        public override string GetCaption()
        {
            return "Player " + Player?.IdentifyName;
        }

        public override string[] GetOrderProperties()
        {
            // The columns are listed by nameof, so renaming a property keeps this order list in
            // step.
            return new[] { nameof(Account), nameof(Nickname), nameof(ShortId), nameof(RegistrationDate) };
        }
    }
}
