/*
 * Turns one TPlayerAward transport into a read-only award row that names the player, the medal,
 * who granted it, the date and a comment. The player's id becomes ContextId, which is exposed
 * through INewContextObject and also feeds the player explorer link. BLPlayerAwardForPlayer reuses
 * this constructor and only changes the column list.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    [ClassVersion("1.1")]
    class BLPlayerAward : BLReportBase, INewContextObject
    {
        protected BLPlayerAward() { }

        protected BLPlayerAward(TPlayerAward award, IServer server) : base(award, server)
        {
            ContextId = TLConverter.GetGUID(server, award.playerId);
            Face = award.playerFace;
            ShortId = new ShortId(award.playerShortId);
            PlayerLink = new PlayerExplorerLink(ContextId, award.playerLogin, true);
            Medal = award.medalName;
            Grantee = award.granteeName;
            // The transport date is turned into a DateTime once, when the row is built.
            Date = award.date.GetDateTime();
            Comment = award.comment;
        }

        [CommonCategory]
        [DisplayText("Face")]
        [DefaultHidden]
        public string Face { get; }
        [CommonCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        public ShortId ShortId { get; }
        [CommonCategory]
        [DisplayText("Player")]
        [ShowLinkButton]
        public PlayerExplorerLink PlayerLink { get; }
        [CommonCategory]
        [DisplayText("Medal")]
        public string Medal { get; }
        [CommonCategory]
        [DisplayText("Grantee")]
        public string Grantee { get; }
        [CommonCategory]
        [DisplayText("Date")]
        public DateTime Date { get; }
        [CommonCategory]
        [DisplayText("Comment")]
        [MemoString]
        public string Comment { get; }
        /// <summary>
        /// ContextId has no display attributes and is left out of the order list, so it is data for
        /// INewContextObject, not a column.
        /// </summary>
        public BLGUID ContextId { get; }
        public override string GetCaption()
        {
            return "Player award";
        }
        public override string[] GetOrderProperties()
        {
            return new[] { "Face", "ShortId", "PlayerLink", "Medal", "Grantee", "Date", "Comment" };
        }
    }
}
