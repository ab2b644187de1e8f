using System;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Logging;

namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// Logs errors to the main log and shows error and question messages.
    /// </summary>
    public static class MessageHelper
    {
        private const string ERROR_CAPTION = "Error";
        private const string QUESTION_CAPTION = "Question";

        /// <summary>
        /// Writes an error raised in the user interface to the main log without showing it.
        /// </summary>
        public static void LogGUIError(Exception exception)
        {
            Logger.Instance.GetLog(AppConstants.LogName_Main).error("GUI error: " + exception.Message, exception);
        }

        /// <summary>
        /// Logs an error raised in the user interface and shows its message.
        /// </summary>
        public static void ProcessGUIError(Exception exception)
        {
            LogGUIError(exception);
            ShowErrorMessage(exception.Message);
        }

        /// <summary>
        /// Logs an error and shows its message.
        /// </summary>
        public static void ProcessError(Exception exception)
        {
            Logger.Instance.GetLog(AppConstants.LogName_Main).error(exception.Message, exception);
            ShowErrorMessage(exception.Message);
        }

        public static void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Asks a yes/no question; the answer is Yes or No.
        /// </summary>
        public static DialogResult ShowQuestionMessage(string message)
        {
            return MessageBox.Show(message, QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Asks to confirm an operation; the answer is OK or Cancel.
        /// </summary>
        public static DialogResult ShowQuestionMessageOkCancel(string message)
        {
            return MessageBox.Show(message, QUESTION_CAPTION, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Asks a yes/no question whose default answer is No; the answer is Yes or No.
        /// </summary>
        public static DialogResult ShowQuestionMessageYesNo(string message)
        {
            return MessageBox.Show(message, QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
    }
}
