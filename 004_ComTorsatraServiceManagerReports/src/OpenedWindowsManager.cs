using System.Collections.Generic;
using System.Windows;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The windows open for objects, e.g. cards, so that an object opens in one window only.
    /// </summary>
    public class OpenedWindowsManager
    {
        private readonly Dictionary<object, Window> windows = new Dictionary<object, Window>();

        private OpenedWindowsManager()
        {
        }

        public static OpenedWindowsManager Instance { get; } = new OpenedWindowsManager();

        /// <summary>
        /// The window open for the object, or null when none of type T is.
        /// </summary>
        public T GetWindow<T>(object obj) where T : Window
        {
            return windows.TryGetValue(obj, out Window window) ? window as T : null;
        }

        public void StoreWindow(object obj, Window window)
        {
            windows[obj] = window;
        }

        public void RemoveWindow(object obj)
        {
            windows.Remove(obj);
        }
    }
}
