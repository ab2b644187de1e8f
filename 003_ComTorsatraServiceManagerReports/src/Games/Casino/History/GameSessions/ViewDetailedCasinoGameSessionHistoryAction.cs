/*
 * Opens the detailed round history for a selected BLGameSession. The action is enabled only when
 * the session's ShowRoundsHistory is true. It then passes the game name, the session's Guid and
 * its server to the shared base Execute.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

using JetBrains.Annotations;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
	[UsedImplicitly]
	internal class ViewDetailedCasinoGameSessionHistoryAction : BaseViewDetailedCasinoGameSessionHistory
	{
		protected override string Permission => "View casino game session detailed history (Web) (Server Explorer)";

		protected override bool CheckState(BLBase selectedObject)
		{
			// A direct cast, so a selected object that is not a BLGameSession throws
			// InvalidCastException.
			BLGameSession session = (BLGameSession)selectedObject;

			return session.ShowRoundsHistory;
		}

		protected override void Execute(BLBase selectedObject)
		{
			BLGameSession session = (BLGameSession)selectedObject;

			BaseViewDetailedCasinoGameSessionHistory.Execute(session.GameName, session.Guid, session.Server);
		}
	}
}
