/*
 * Data for the session statistics view: the items, the game style and whether to show it.
 * ShowGameStyle is true only when the server's session features include HUD and the game style is
 * non-empty. A null items collection becomes an empty list, and the parameterless constructor
 * leaves GameStyle null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics
{
    public class SessionStatisticsList
    {
        public SessionStatisticsList()
        {
            Items = new List<SessionStatisticsItem>();
        }

        public SessionStatisticsList(string gameStyle, IReadOnlyCollection<SessionStatisticsItem> items, IServer server)
        {
            var sessionContext = new SessionContext(server);
            ShowGameStyle = sessionContext.Features.Contains(FeatureKeys.HUD) && !string.IsNullOrEmpty(gameStyle);
            GameStyle = gameStyle;
            Items = items ?? new List<SessionStatisticsItem>();
        }

        public bool ShowGameStyle { get; }
        public string GameStyle { get; }
        public IReadOnlyCollection<SessionStatisticsItem> Items { get; }
    }
}
