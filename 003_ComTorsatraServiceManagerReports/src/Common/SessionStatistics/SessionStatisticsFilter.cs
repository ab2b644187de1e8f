/*
 * Multi-select of statistics names, grouped by category, for one server, read from the session
 * data cache. Each group key maps to the names of its entries. IsSelectedAll always returns false.
 * Create hands the base class a bare instance that loads no categories.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics
{
    /// <summary>
    /// Use to select statistics categories.
    /// </summary>
    internal class SessionStatisticsFilter : GroupedMultiSelector<string, string>
    {
        /// <summary>
        /// Used by Create; skips Init, so it holds no categories.
        /// </summary>
        private SessionStatisticsFilter()
        {
        }

        public SessionStatisticsFilter(SelectorParameters parameters)
        {
            var categories = GetCategories(parameters.Server);
            Init(categories, false);
        }

        public override bool IsSelectedAll()
        {
            // Display Clear button
            return false;
        }

        private static IReadOnlyDictionary<string, IReadOnlyList<string>> GetCategories(IServer server)
        {
            // Only entry names reach the selector; IsPercents is dropped here.
            return SessionDataCache.Instance[server]
                .SessionStatisticsFilterGroups
                .ToDictionary(pair => pair.Key,
                    pair => pair.Value.Select(entry => entry.Name).ToList() as IReadOnlyList<string>);
        }

        protected override GroupedMultiSelector<string, string> Create()
        {
            return new SessionStatisticsFilter();
        }
    }

    /// <summary>
    /// A statistic offered by the filter: its name and whether its value is a percentage.
    /// </summary>
    public class SessionStatisticsFilterGroupEntry
    {
        public SessionStatisticsFilterGroupEntry(string name, bool isPercents)
        {
            Name = name;
            IsPercents = isPercents;
        }

        public string Name { get; }
        public bool IsPercents { get; }
    }
}
