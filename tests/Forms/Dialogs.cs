using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Tests.Forms
{
    /// <summary>
    /// Answers the modal dialogs that a job opens on the test's thread (tests run on an Xvfb display), as
    /// a user would: by pressing a button of the dialog by its text.
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Presses the buttons, one a dialog, in the next dialogs shown on this thread; the texts of the
        /// dialogs answered are added to the list returned (the dialog's caption, its message and labels).
        /// </summary>
        public static List<string> Answer(params string[] buttons)
        {
            var texts = new List<string>();
            var pending = new Queue<string>(buttons);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                var button = dialog == null ? null : Controls(dialog).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == pending.Peek());
                if (button == null)
                {
                    return;
                }

                texts.Add(string.Join("\n", new[] { dialog.Text, MessageBoxText(dialog) }.Concat(Controls(dialog).OfType<Label>().Select(l => l.Text))));
                pending.Dequeue();
                if (pending.Count == 0)
                {
                    timer.Dispose();
                }

                button.PerformClick();
            };
            timer.Start();
            return texts;
        }

        /// <summary>
        /// Picks the file in the next file dialog shown on this thread, as a user does: types its path into
        /// the dialog's file name box (its one box that takes typing) and presses Open.
        /// </summary>
        public static void Pick(string file)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).SelectMany(Controls).OfType<ComboBox>().FirstOrDefault(b => b.DropDownStyle == ComboBoxStyle.DropDown);
                if (box != null)
                {
                    timer.Dispose();
                    box.Text = file;
                    Answer("Open");
                }
            };
            timer.Start();
        }

        /// <summary>
        /// The message of a MessageBox, which Mono's message box form paints itself rather than in a label.
        /// </summary>
        private static string MessageBoxText(Form dialog)
        {
            return dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) as string;
        }

        /// <summary>
        /// The control and all controls inside it.
        /// </summary>
        public static IEnumerable<Control> Controls(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }
    }
}
