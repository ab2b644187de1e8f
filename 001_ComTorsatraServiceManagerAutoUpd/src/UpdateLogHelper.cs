/*
 * Writes updater messages to the main application log at error, warning or trace level. Each
 * message is prefixed as "TypeName:Method - message". The method name defaults to the caller's
 * member name through CallerMemberName. An explicitly passed null, empty or whitespace name throws
 * ArgumentException instead of logging.
 */
using System;
using System.Runtime.CompilerServices;

using Com.Torsatra.ServiceManager.Logging;

using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.AutoUpdater
{
    internal static class UpdateLogHelper
    {
        public static void LogError(string message, Type type, Exception exception, [CallerMemberName] string method = null)
        {
            if (string.IsNullOrWhiteSpace(method))
            {
                throw new ArgumentException("method cant be empty or null");
            }
            var log = Logger.Instance.GetLog(AppConstants.LogName_Main);
            log.error(FormatMessage(method, message, type), exception);
        }

        public static void LogWarning(string message, Type type, Exception exception, [CallerMemberName] string method = null)
        {
            if (string.IsNullOrWhiteSpace(method))
            {
                throw new ArgumentException("method cant be empty or null");
            }
            var log = Logger.Instance.GetLog(AppConstants.LogName_Main);
            log.warning(FormatMessage(method, message, type), exception);
        }

        public static void LogTrace(string message, Type type, [CallerMemberName] string method = null)
        {
            if (string.IsNullOrWhiteSpace(method))
            {
                throw new ArgumentException("method cant be empty or null");
            }
            var log = Logger.Instance.GetLog(AppConstants.LogName_Main);
            log.trace(FormatMessage(method, message, type));
        }

        private static string FormatMessage(string method, string message, Type type)
        {
            // For example, LogTrace("x", typeof(LoadingServer)) called from ParseUpdateInfo gives
            // "LoadingServer:ParseUpdateInfo - x". A null type throws here.
            return type.Name + ":" + method + " - " + message;
        }
    }
}
