using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Forms
{
    /// <summary>
    /// Drives a job's forms from a test that runs on the UI thread, as a user does (types, clicks),
    /// turning the thread's loop while it waits for a form or a save.
    /// </summary>
    internal static class Driver
    {
        /// <summary>
        /// Pumps the messages until the condition holds; after 30 s it fails, closing after 10 s a
        /// dialog that nobody answers.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(30);
            using (var watchdog = new System.Windows.Forms.Timer { Interval = 10000 })
            {
                watchdog.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList().ForEach(form => form.Close());
                watchdog.Start();
                while (!condition() && DateTime.Now < end)
                {
                    UiThread.Pump();
                    Thread.Sleep(5);
                }
            }

            Assert.True(condition());
        }

        public static T Wait<T>(Task<T> task)
        {
            Wait((Task)task);
            return task.Result;
        }

        public static void Wait(Task task)
        {
            Until(() => task.IsCompleted);
            task.Wait();
        }

        /// <summary>
        /// What the server hands back of the next call that changed it, as the main window hears of
        /// it: a form closes on Save before its save is done.
        /// </summary>
        public static Task<AsyncCallEventArgs> Changed(IServer server)
        {
            var changed = new TaskCompletionSource<AsyncCallEventArgs>();
            EventHandler<AsyncCallEventArgs> handler = null;
            handler = (sender, e) =>
            {
                if (sender == server)
                {
                    SimplifiedServiceCall.ObjectsChanged -= handler;
                    changed.TrySetResult(e);
                }
            };
            SimplifiedServiceCall.ObjectsChanged += handler;
            return changed.Task;
        }

        /// <summary>
        /// Clicks the button that saves the form, as a user does, and waits for the form to close and
        /// for what the save changed on the server.
        /// </summary>
        public static AsyncCallEventArgs Save(IServer server, Form form, Button button)
        {
            var saved = Changed(server);
            Click(button);
            Until(() => form.IsDisposed);
            return Wait(saved);
        }

        /// <summary>
        /// The form of the type, once it opened.
        /// </summary>
        public static T Opened<T>() where T : Form
        {
            T form = null;
            Until(() => (form = Application.OpenForms.OfType<T>().LastOrDefault()) != null);
            return form;
        }

        /// <summary>
        /// The control's field of the name (its own, or a protected one of a base type).
        /// </summary>
        public static T Field<T>(Control control, string name)
        {
            return (T)control.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        /// <summary>
        /// The context menu a click showed, of those Mono's ToolStripManager keeps.
        /// </summary>
        public static ContextMenuStrip ShownMenu()
        {
            var toolStrips = (System.Collections.Generic.List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return toolStrips.Select(toolStrip => toolStrip.Target).OfType<ContextMenuStrip>().Last(menu => menu.Visible);
        }

        /// <summary>
        /// Types the text into the box as a user does.
        /// </summary>
        public static void Type(Control edit, string text)
        {
            edit.Focus();
            edit.Text = text;
            Application.DoEvents();
        }

        /// <summary>
        /// Types the text into the grid's cell as a user does, leaving the cell for the grid to take it.
        /// </summary>
        public static void Type(DataGridViewCell cell, string text)
        {
            cell.DataGridView.CurrentCell = cell;
            cell.DataGridView.BeginEdit(true);
            Type(cell.DataGridView.EditingControl, text);
            cell.DataGridView.EndEdit();
        }

        /// <summary>
        /// Clicks the button as a user does: the focus leaves the box being edited first, and a box
        /// that refuses its text keeps the focus and the click is lost.
        /// </summary>
        public static void Click(Button button)
        {
            button.Focus();
            Application.DoEvents();
            if (button.Focused)
            {
                button.PerformClick();
            }
        }
    }
}
