/*
 * Builds and shows a modal dialog with an optional system icon, a wrapping message and one button
 * per given text. Each button's click stores its own text in result and closes the form. Show
 * reads result after ShowDialog returns and before the form is disposed, so any other way of
 * closing leaves it null.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// A message box with buttons of any text. Show returns the text of the button pressed, or null when
    /// the dialog is closed another way.
    /// </summary>
    public class MessageDialog : Form
    {
        private string result;

        private MessageDialog(string text, string caption, MessageBoxIcon icon, bool canClose, string[] buttons,
            string defaultButton, bool topMost)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // Without the control box the title bar has no close button, leaving the buttons as
            // the usual way out.
            ControlBox = canClose;
            TopMost = topMost;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 2 };
            var iconBox = new PictureBox { Image = GetIcon(icon)?.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(0, 0, 12, 0) };
            // Text wraps at 480 pixels; a maximum height of 0 leaves the height unlimited.
            var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0) };
            var buttonsPanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, Margin = new Padding(0, 12, 0, 0) };
            Button activeButton = null;
            // The panel flows right to left, so adding the buttons in reverse puts the first given
            // text leftmost. Example: [Yes, No, Cancel] is added as Cancel, No, Yes and shows Yes
            // No Cancel.
            foreach (var buttonText in buttons.Reverse())
            {
                var button = new Button { Text = buttonText, AutoSize = true, MinimumSize = new Size(75, 0) };
                button.Click += (sender, e) =>
                {
                    // Each iteration's buttonText is captured, so every button returns its own
                    // text; buttons with equal text cannot be told apart.
                    result = buttonText;
                    Close();
                };
                buttonsPanel.Controls.Add(button);
                // If several buttons match, the first one in the array wins because it is added
                // last. If none matches, there is no AcceptButton and ActiveControl stays null.
                if (buttonText == defaultButton)
                {
                    AcceptButton = button;
                    activeButton = button;
                }
            }

            layout.Controls.Add(iconBox, 0, 0);
            layout.Controls.Add(label, 1, 0);
            layout.Controls.Add(buttonsPanel, 0, 1);
            layout.SetColumnSpan(buttonsPanel, 2);
            Controls.Add(layout);
            ActiveControl = activeButton;
        }

        /// <summary>
        /// Shows the dialog modally. canClose keeps the window's close box, which closes with a null
        /// result; defaultButton is pressed by Enter; topMost keeps the dialog above other windows.
        /// </summary>
        public static string Show(string text, string caption, MessageBoxIcon icon, bool canClose, string[] buttons,
            string defaultButton = null, bool topMost = false)
        {
            if (buttons == null || buttons.Length == 0)
            {
                // Throws before building the form, so a dialog without buttons is never shown.
                throw new ArgumentException("At least one button is needed", nameof(buttons));
            }

            using (var dialog = new MessageDialog(text, caption, icon, canClose, buttons, defaultButton, topMost))
            {
                dialog.ShowDialog();
                return dialog.result;
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Information:
                    return SystemIcons.Information;
                default:
                    // Other values, None included, show no icon. Aliases such as Hand or
                    // Exclamation share values with the cases above and map to their icons.
                    return null;
            }
        }
    }
}
