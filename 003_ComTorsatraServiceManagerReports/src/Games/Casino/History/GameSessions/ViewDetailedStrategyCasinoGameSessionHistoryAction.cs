/*
 * Opens the detailed round history for a bot slot machine session. The selected object is cast to
 * BLBotSlotMachineSession. Unlike the BLGameSession action, it passes the session's GameSessionId
 * rather than Guid to the shared base Execute.
 */
using JetBrains.Annotations;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
	[UsedImplicitly]
	internal class ViewDetailedStrategyCasinoGameSessionHistoryAction : BaseViewDetailedCasinoGameSessionHistory
	{
		protected override string Permission => "View simulator strategy casino game session detailed history (Web) (Strategy Explorer)";

		protected override bool CheckState(BLBase selectedObject)
		{
			// Any other selected type throws InvalidCastException here, and the same holds in
			// Execute.
			BLBotSlotMachineSession session = (BLBotSlotMachineSession)selectedObject;

			return session.ShowRoundsHistory;
		}

		protected override void Execute(BLBase selectedObject)
		{
			BLBotSlotMachineSession session = (BLBotSlotMachineSession)selectedObject;

			BaseViewDetailedCasinoGameSessionHistory.Execute(session.GameName, session.GameSessionId, session.Server);
		}
	}
}
