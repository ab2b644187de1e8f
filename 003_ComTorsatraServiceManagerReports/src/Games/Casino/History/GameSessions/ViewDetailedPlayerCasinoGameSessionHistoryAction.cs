/*
 * Inherits the BLGameSession check and execution unchanged; only the permission string differs.
 */
using JetBrains.Annotations;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
	[UsedImplicitly]
	internal class ViewDetailedPlayerCasinoGameSessionHistoryAction : ViewDetailedCasinoGameSessionHistoryAction
	{
		protected override string Permission => "View casino game session detailed history (Web) (Player Explorer)";
	}
}
