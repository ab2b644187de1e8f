using System;
using System.Windows;
using System.Windows.Threading;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Runs code on the thread of the program's windows.
    /// </summary>
    public static class MainManager
    {
        /// <summary>
        /// Runs the action on the UI thread and waits for it; on the UI thread, or with no
        /// application, it runs at once.
        /// </summary>
        public static void Invoke(Action action)
        {
            Dispatcher dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
