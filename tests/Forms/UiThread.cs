using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Forms
{
    /// <summary>
    /// The program's UI thread, for tests that open WinForms forms and dialogs. Under Mono a new control
    /// puts WinForms' context in place of the thread's own, and that context posts to the first thread
    /// that ever made one; .NET, like the program's WPF thread, keeps the thread's context. So the tests
    /// keep theirs (WinForms installs none: see ModuleInitializer), and a test that waits on its thread
    /// runs its continuations and the server's callbacks there, in the order posted.
    /// </summary>
    internal class UiThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> posted = new BlockingCollection<Action>();

        public override void Post(SendOrPostCallback callback, object state)
        {
            posted.Add(() => callback(state));
        }

        /// <summary>
        /// Handles the window messages and runs what was posted, waiting a little for it.
        /// </summary>
        public void Pump()
        {
            Application.DoEvents();
            if (posted.TryTake(out var action, 5))
            {
                action();
            }
        }

        /// <summary>
        /// Runs the test as the program runs a job on its UI thread: the test's continuations and the
        /// server's callbacks come back to this thread, whose messages are handled until the test ends.
        /// </summary>
        public static void Run(Func<Task> test)
        {
            var previous = Current;
            var thread = new UiThread();
            SetSynchronizationContext(thread);
            try
            {
                var run = test();
                for (var i = 0; i < 6000 && !run.IsCompleted; i++)
                {
                    thread.Pump();
                }

                Assert.True(run.IsCompleted, "The test did not end within 30 seconds.");
                run.GetAwaiter().GetResult();
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
