/*
 * Shows the same award row as BLPlayerAward, built by the same constructor, but for a single
 * player's view. It only changes the column list.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    [ClassVersion("1.1")]
    class BLPlayerAwardForPlayer : BLPlayerAward
    {
        protected BLPlayerAwardForPlayer() { }

        protected BLPlayerAwardForPlayer(TPlayerAward award, IServer server) : base(award, server) { }

        public override string[] GetOrderProperties()
        {
            // This is the parent list without "Face". The other six columns keep their order.
            return new[] { "ShortId", "PlayerLink", "Medal", "Grantee", "Date", "Comment" };
        }
    }
}
