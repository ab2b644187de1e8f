using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// The dialogs a view model asks the user through, passed in so that a caller can answer them itself.
    /// </summary>
    public class DialogService
    {
        /// <summary>
        /// True when the user answers Yes.
        /// </summary>
        public virtual bool ShowQuestionMessage(string message)
        {
            return MessageHelper.ShowQuestionMessage(message) == DialogResult.Yes;
        }

        /// <summary>
        /// True when the user answers Yes to the question asked under the caption.
        /// </summary>
        public virtual bool ShowQuestionMessage(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Tells the user of an error.
        /// </summary>
        public virtual void ShowErrorMessage(string message)
        {
            MessageHelper.ShowErrorMessage(message);
        }
    }
}
