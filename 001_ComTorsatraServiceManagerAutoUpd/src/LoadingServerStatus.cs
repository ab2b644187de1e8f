/*
 * Life cycle of one server fetch: progress until data or failure arrives.
 */
namespace Com.Torsatra.ServiceManager.AutoUpdater
{
    internal enum LoadingServerStatus
    {
        progress,
        success,
        failed
    }
}
