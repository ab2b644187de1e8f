/*
 * Tree action shown and permitted as "Create bounty jackpot"; running it starts creation through
 * the bounty jackpot service for the given server, passing null.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	internal class CreateBountryJackpotAction : ServerTreeAction {
		protected override string Permission => "Create bounty jackpot";

		public override string GetCaption() => "Create bounty jackpot";

		protected override void Execute( IServer server ) {
			new BountyJackpotService( server ).Create( null );
		}
	}
}
