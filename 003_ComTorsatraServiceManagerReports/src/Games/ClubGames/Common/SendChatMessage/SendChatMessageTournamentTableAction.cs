using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI.EditTextDialog;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.SendChatMessage
{
    /// <summary>
    /// Sends one chat message, asked in a text dialog, to the chats of the selected tournament
    /// tables. Each kind of table names its own permission.
    /// </summary>
    internal abstract class SendChatMessageTournamentTableAction : MultiSelectionReportAction
    {
        public override string GetCaption()
        {
            return "Send chat message";
        }

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            var tables = selectedObjects.Select(table => (BLBaseGUID)table.Guid).ToList();
            _ = new SendChatMessageActionLogic(tables, server, new EditTextDialogService()).Call();
        }
    }
}
