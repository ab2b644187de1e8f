using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline
{
    /// <summary>
    /// График турнира.
    /// </summary>
    internal class BLScheduleTimeline
    {
        public BLScheduleTimeline(TScheduleTimeline transport, IServer server)
        {
            // A missing or unparsable last start date leaves LastStartDate null instead of failing
            // construction.
            if (transport.lastStartDate != null)
            {
                var result = TLConverter.ParseInstant(transport.lastStartDate);
                if (result.Success)
                {
                    LastStartDate = result.Value;
                }
            }

            // Rows stays null when the server sends none, so callers must check for null rather
            // than an empty list.
            Rows = transport.rows?.Select(TLConverter.GetInstant).ToList();
            StartsCount = transport.startsCount;
        }

        /// <summary>
        /// Полная дата и время последнего запуска расписания без учета его ограничений.
        /// </summary>
        public Instant? LastStartDate { get; }

        /// <summary>
        /// График турнира - строки с полными датами и временем запуска расписаний.
        /// </summary>
        public ICollection<Instant> Rows { get; }

        /// <summary>
        /// Количество запусков, которые сформировало расписание и которые ему разрешили сформировать.
        /// </summary>
        public int StartsCount { get; set; }
    }
}
