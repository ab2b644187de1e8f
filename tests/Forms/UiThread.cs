using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Forms
{
    /// <summary>
    /// Runs a job as the program's UI thread runs it: on one thread with a message loop, where the job's
    /// awaits come back (between the loop's turns) and its forms and dialogs open, as WinForms needs.
    /// Under Mono, WinForms used from several threads hangs, and a new control puts WinForms' context in
    /// place of the thread's own (see ModuleInitializer), so every test that opens a form or a dialog
    /// runs here.
    /// </summary>
    internal class UiThread : SynchronizationContext
    {
        private static readonly UiThread Instance = new UiThread();

        private readonly ConcurrentQueue<Action> work = new ConcurrentQueue<Action>();

        private UiThread()
        {
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public static void Run(Func<Task> job)
        {
            var started = new TaskCompletionSource<Task>();
            Instance.Post(state => started.SetResult(job()), null);
            var task = started.Task.Result;
            Assert.True(Task.WhenAny(task, Task.Delay(60000)).Result == task, "The job did not end");
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// As Run, for a job that waits on the UI thread itself, turning the loop (Pump) while it waits;
        /// its failure fails the test, not the loop.
        /// </summary>
        public static void Run(Action job)
        {
            Run(() =>
            {
                try
                {
                    job();
                    return Task.CompletedTask;
                }
                catch (Exception e)
                {
                    return Task.FromException(e);
                }
            });
        }

        /// <summary>
        /// One turn of the loop, from a job that waits on the UI thread: what was posted, then the messages.
        /// </summary>
        public static void Pump()
        {
            while (Instance.work.TryDequeue(out var action))
            {
                action();
            }

            Application.DoEvents();
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            work.Enqueue(() => callback(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Pump();
                Thread.Sleep(5);
            }
        }
    }
}
