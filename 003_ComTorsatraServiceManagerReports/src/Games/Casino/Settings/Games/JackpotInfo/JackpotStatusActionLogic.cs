/*
 * Enables or disables one jackpot after the user confirms in a dialog. Call picks the question
 * text from the requested state and the jackpot type, then sends the status change asynchronously.
 * SetJackpotStatusCompleted handles the server reply. A message appears only when the first logic
 * error has the code CANNOT_DISABLE_JACKPOT; it is built from counts of the places that still use
 * the jackpot. Every other outcome shows nothing here.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Properties;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
	internal class JackpotStatusActionLogic
	{
		/// <summary>
		/// True to enable the jackpot, false to disable it. The value is sent to the server
		/// unchanged.
		/// </summary>
		private readonly bool enabled;
		private readonly JackpotReport jackpot;

		public JackpotStatusActionLogic(JackpotReport jackpot, bool enabled)
		{
			this.jackpot = jackpot;
			this.enabled = enabled;
		}

		public void Call()
		{
			string question;

			// Enabling uses one question for every jackpot type. Contest jackpots get their own
			// disable question.
			if (enabled)
			{
				question = Resources.QUESTION_ENABLE_JACKPOT;
			}
			else if (jackpot.JackpotType == JackpotType.ContestJackpot)
			{
				question = Resources.QUESTION_DISABLE_CONTEST_JACKPOT;
			}
			else
			{
				question = Resources.QUESTION_DISABLE_JACKPOT;
			}

			// The question text receives the jackpot name. Cancel stops here, before any server
			// call.
			if (MessageHelper.ShowQuestionMessageOkCancel(string.Format(question, jackpot.Name)) == DialogResult.Cancel)
				return;

			SimplifiedServiceCall.AsyncCall(MethodIdCM.SET_JACKPOT_STATUS, jackpot.Server, new object[] { jackpot.Guid, enabled }, jackpot.GetType(), SetJackpotStatusCompleted);
		}

		/// <summary>
		/// Builds one line for each kind of use. The two tournament setting lines replace the game
		/// session line, and both counts are listed once either count is above zero. For example, 2
		/// table groups, 0 tables and no settings give the header, "- 2 active table groups", the
		/// game session line, then "Please close these table groups first."
		/// </summary>
		private static string GetErrorMessage(BLLogicError logicError)
		{
			var activeTableGroups = logicError.GetParameter<long>("activeTableGroups");
			var openedTables      = logicError.GetParameter<long>("openedTables");
			var activeGameSessions = logicError.GetParameter<long>("activeGameSessions");
			var openedTournamentSettings = logicError.GetParameter<long>("openedTournamentSettings");
			var disabledTournamentSettings = logicError.GetParameter<long>("disabledTournamentSettings");

			var hasActiveTableGroups = activeTableGroups > 0;
			var hasOpenedTables      = openedTables > 0;
			var hasTournamentSettings = openedTournamentSettings > 0 || disabledTournamentSettings > 0;

			var messageBuilder = new StringBuilder("Jackpot cannot be disabled, because it is used in");
			messageBuilder.AppendLine();

			if (hasActiveTableGroups)
			{
				messageBuilder.Append(string.Format("- {0} active table groups", activeTableGroups));
				messageBuilder.AppendLine();
			}

			if (hasOpenedTables)
			{
				messageBuilder.Append(string.Format("- {0} opened tables", openedTables));
				messageBuilder.AppendLine();
			}

			if (hasTournamentSettings)
			{
				messageBuilder.AppendLine(string.Format("- {0} opened settings", openedTournamentSettings));
				messageBuilder.AppendLine(string.Format("- {0} settings with uncompleted tournaments", disabledTournamentSettings));
			}
			else
			{
				messageBuilder.Append(string.Format("- {0} active game sessions", activeGameSessions));
			}

			// With no table groups, tables or settings, only the game session line is shown, and
			// the closing advice is left off.
			if (!(hasActiveTableGroups || hasOpenedTables || hasTournamentSettings))
			{
				return messageBuilder.ToString();
			}

			messageBuilder.AppendLine();
			messageBuilder.AppendLine();
			messageBuilder.Append("Please close these ");

			// The close hint names the first match in this order: groups and tables, groups,
			// settings, tables.
			if (hasActiveTableGroups && hasOpenedTables)
			{
				messageBuilder.Append("table groups and tables");
			}
			else if (hasActiveTableGroups)
			{
				messageBuilder.Append("table groups");
			}
			else if (hasTournamentSettings)
			{
				messageBuilder.Append("settings");
			}
			else
			{
				messageBuilder.Append("tables");
			}

			messageBuilder.Append(" first.");

			return messageBuilder.ToString();
		}

		private static void SetJackpotStatusCompleted(object sender, AsyncCallEventArgs eventArgs)
		{
			if (!eventArgs.LogicErrors.Any())
			{
				return;
			}

			var logicError = eventArgs.LogicErrors.First();

			if (logicError.Code == "CANNOT_DISABLE_JACKPOT")
			{
				MessageHelper.ShowErrorMessage(GetErrorMessage(logicError));
			}
		}
	}
}
