/*
 * Converts a transport session-statistics list into a SessionStatisticsList for one server. Each
 * item is marked as a percentage or not by looking up its name among the session-statistics filter
 * entries cached for that server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics
{
    public static class SessionStatisticsListExtensions
    {
        public static SessionStatisticsList Create(this TSessionStatisticsList transport, IServer server)
        {
            if (transport is null)
            {
                return new SessionStatisticsList();
            }

            // Flattens every filter group into a single lookup keyed by entry name; ToDictionary
            // throws if two entries share a name.
            var entries = SessionDataCache.Instance[server].SessionStatisticsFilterGroups
                .SelectMany(group => group.Value)
                .ToDictionary(entry => entry.Name);

            // A null items list stays null and is not turned into an empty list. An item whose
            // name has no cached entry makes the indexer throw KeyNotFoundException.
            var items = transport.items?
                .Select(item =>
                    item.Create(entries[item.name].IsPercents))
                .ToList();
            return new SessionStatisticsList(transport.gameStyle, items, server);
        }

        private static SessionStatisticsItem Create(this TSessionStatistics transport, bool isPersents)
        {
            return new SessionStatisticsItem(transport.name, TLConverter.GetDecimal(transport.value), isPersents);
        }
    }
}
