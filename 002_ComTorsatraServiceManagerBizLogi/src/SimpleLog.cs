/*
 * Static shortcut that writes a debug message to the application's main log.
 */
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Logging;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public class SimpleLog
    {
        public static void debug(string message)
        {
            Logger.Instance.GetLog(AppConstants.LogName_Main).debug(message);
        }
    }
}
