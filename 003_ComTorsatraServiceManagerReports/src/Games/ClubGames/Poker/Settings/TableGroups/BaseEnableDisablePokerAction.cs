/*
 * Shared logic for actions that switch poker table groups or boost pools on or off for a
 * selection. The enable flag picks the new status, and the boost flag picks which kind of item the
 * action serves. CheckActionState hides the action when any selected item is the other kind, and
 * disables it when any item is already in the target state. Execute asks for confirmation,
 * collects the Guids and sends one asynchronous SET_POKER_TABLE_GROUP_STATUS call. The completion
 * handler shows any logic errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    internal abstract class BaseEnableDisablePokerAction : MultiSelectionReportAction
    {
        private readonly bool enable;
        private readonly bool boostPokerAction;

        protected BaseEnableDisablePokerAction(bool enable, bool boostPokerAction)
        {
            this.enable = enable;
            this.boostPokerAction = boostPokerAction;
        }

        /// <summary>
        /// Each selected object must be a PokerBoostPoolsReport, or the foreach cast throws. With
        /// an empty selection the result is Enabled. Example: an enable action on two ordinary
        /// tables, one already active, gives Disabled; a boost pool in the selection gives Hidden
        /// at once.
        /// </summary>
        protected override ActionState CheckActionState(IReadOnlyList<BLBase> selectedObjects)
        {
            // Stays true only while no selected item already has the status this action would set.
            bool hasActiveSelected = true;
            foreach (PokerBoostPoolsReport tableSettingReport in selectedObjects)
            {
                if (tableSettingReport.BoostPoker != boostPokerAction)
                {
                    return ActionState.Hidden;
                }

                if (enable == tableSettingReport.Active)
                {
                    hasActiveSelected = false;
                }
            }

            if (!hasActiveSelected)
            {
                return ActionState.Disabled;
            }

            return ActionState.Enabled;
        }

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            // Stops when the user does not confirm.
            if (ShowMessageDialog(selectedObjects))
            {
                return;
            }

            var ids = new List<BLBaseGUID>(selectedObjects.Count);
            foreach (PokerBoostPoolsReport tableSettingReport in selectedObjects)
            {
               ids.Add(tableSettingReport.Guid);
            }

            // The boost flag picks the report type passed along with the call.
            Type reportType = boostPokerAction ? typeof(PokerBoostPoolsReport) : typeof(PokerTableReport);
            var args = new BLSetPokerTableGroupStatusArgs(enable, boostPokerAction,  ids);
            SimplifiedServiceCall.AsyncCall(MethodIdCM.SET_POKER_TABLE_GROUP_STATUS, 
                server, new object[] { args.CreateTransport() }, reportType, OnSetStatusCompleted);
        }

        /// <summary>
        /// Only logic errors are shown; a clean completion shows nothing.
        /// </summary>
        private void OnSetStatusCompleted(object sender, AsyncCallEventArgs eventArgs)
        {
            if (eventArgs.LogicErrors.Any())
            {
                GUIUtils.ShowLogicErrorMessages(eventArgs.LogicErrors);
            }
        }
        
        private bool ShowMessageDialog(IList<BLBase> selectedObjects)
        {
            // More than one item gives the plural question with the count formatted in, for
            // example "3"; one item gives the singular text.
            int count = selectedObjects.Count;
            string message;
            if (count > 1)
            {
                if (boostPokerAction)
                {
                    message = enable ? string.Format(Resources.Q_ENABLE_POOLS, count) : string.Format(Resources.Q_DISABLE_POOLS, count);
                }
                else
                {
                    message = enable ? string.Format(Resources.QUESTION_ENABLE_TABLE_GROUPS, count) : string.Format(Resources.QUESTION_DISABLE_TABLE_GROUPS, count);
                }
            }
            else
            {
                if (boostPokerAction)
                {
                    message = enable ? Resources.Q_ENABLE_POOL : Resources.Q_DISABLE_POOL;
                }
                else
                {
                    message = enable ? Resources.QUESTION_ENABLE_TABLE_GROUP : Resources.QUESTION_DISABLE_TABLE_GROUP;
                }
            }

            // Returns true, meaning cancel, for any answer other than Yes.
            return MessageHelper.ShowQuestionMessage(message) != System.Windows.Forms.DialogResult.Yes;
        }
    }
}
