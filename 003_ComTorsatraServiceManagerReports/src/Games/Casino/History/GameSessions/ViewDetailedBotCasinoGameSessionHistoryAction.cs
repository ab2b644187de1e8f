/*
 * Reuses the strategy-explorer action unchanged under a separate bot-explorer permission, so it
 * also expects a BLBotSlotMachineSession.
 */
using JetBrains.Annotations;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
	[UsedImplicitly]
	internal class ViewDetailedBotCasinoGameSessionHistoryAction : ViewDetailedStrategyCasinoGameSessionHistoryAction
	{
		protected override string Permission => "View casino game session detailed history (Web) (Bot Explorer)";
	}
}
