using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline
{
    /// <summary>
    /// The tournaments a setting has made that are still running and the latest completed ones.
    /// </summary>
    internal class TournamentTimeline
    {
        public TournamentTimeline(IReadOnlyList<TournamentTimelineItem> active, IReadOnlyList<TournamentTimelineItem> completed)
        {
            Active = active;
            Completed = completed;
        }

        public IReadOnlyList<TournamentTimelineItem> Active { get; }

        public IReadOnlyList<TournamentTimelineItem> Completed { get; }
    }

    /// <summary>
    /// One tournament of a timeline: its id, caption and start.
    /// </summary>
    internal class TournamentTimelineItem
    {
        public TournamentTimelineItem(TTournamentTimelineItem transport)
        {
            Id = TLConverter.GetBaseGUID(transport.guid);
            Caption = transport.caption;
            StartDate = transport.startDate == null ? (NodaTime.Instant?)null : TLConverter.GetInstant(transport.startDate.Value);
        }

        public BLBaseGUID Id { get; }

        public string Caption { get; }

        public NodaTime.Instant? StartDate { get; }
    }

    /// <summary>
    /// Builds the timeline of a setting from the server's answer.
    /// </summary>
    internal class TournamentTimelineTransportConverter
    {
        public TournamentTimelineTransportConverter(TTournamentTimeline transport, IServer server)
        {
            Value = new TournamentTimeline(
                (transport.active ?? new TTournamentTimelineItem[0]).Select(item => new TournamentTimelineItem(item)).ToList(),
                (transport.completed ?? new TTournamentTimelineItem[0]).Select(item => new TournamentTimelineItem(item)).ToList());
        }

        public TournamentTimeline Value { get; }
    }
}
