using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.GUI.EditTextDialog;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.SendChatMessage
{
    /// <summary>
    /// Asks the message in the dialog and sends it to the tables' chats; a blank or cancelled
    /// message sends nothing, and a refusal is shown with the server's reasons.
    /// </summary>
    internal class SendChatMessageActionLogic
    {
        /// <summary>
        /// The longest message a table chat takes.
        /// </summary>
        public const int MAX_MESSAGE_LENGTH = 500;

        private readonly IReadOnlyList<BLBaseGUID> tables;
        private readonly IServer server;
        private readonly EditTextDialogService dialog;

        public SendChatMessageActionLogic(IReadOnlyList<BLBaseGUID> tables, IServer server, EditTextDialogService dialog)
        {
            this.tables = tables;
            this.server = server;
            this.dialog = dialog;
        }

        /// <summary>
        /// True when the message was sent.
        /// </summary>
        public async Task<bool> Call()
        {
            var message = dialog.Show("Send chat message", MAX_MESSAGE_LENGTH, null);
            if (string.IsNullOrWhiteSpace(message))
            {
                return false;
            }

            try
            {
                var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SEND_TOURNAMENT_TABLES_CHAT_MESSAGE, server,
                    new object[] { TLConverter.PrepareGUIDArray(tables), message.Trim() });
                if (!result.IsLoaded)
                {
                    GUIUtils.ShowLogicErrorMessages(result.LogicErrors);
                }

                return result.IsLoaded;
            }
            catch (Exception ex)
            {
                MessageHelper.ProcessError(ex);
                return false;
            }
        }
    }
}
