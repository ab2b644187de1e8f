using System;

namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// Handling of errors no caller waits for, such as those of async void handlers.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Logs the error and shows its message (MessageHelper.ProcessError).
        /// </summary>
        public static void ProcessError(this Exception exception)
        {
            MessageHelper.ProcessError(exception);
        }
    }
}
