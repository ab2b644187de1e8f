/*
 * Wraps one tournament from a transport search result. The base class receives the tournament's
 * GUID and caption data. The constructor then copies the start date and starting stack, and, when
 * a status is present, the status with its display name looked up in the server's status
 * dictionary.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.CaptionData;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.TransportLayer;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Tournament
{
    internal class BLFoundTournament : BaseFoundTournament
    {
        public BLFoundTournament(TTournamentShortInfo transport, IServer server)
            : base(transport.guid.GetBaseGUID(),
                new TournamentCaptionData(transport.caption, server), server)
        {
            // Reads through TournamentCaptionData, which casts the CaptionData stored by the base
            // constructor, so this only works once that constructor has run.
            this.StartDate = TournamentCaptionData.StartDate;
            this.StartingStack = TLConverter.GetDecimal(transport.startingStack);


            var status = transport.status.GetBaseGUID();
            // With no status GUID, Status and StatusName both stay null.
            if(status != null)
            {
                var statuses = this.ServerDictionaries.GetDictionary("DYID_TOURNAMENT_STATUS");
                this.Status = new TournamentStatusEnumConverter(Constants.TournamentStatuses).CreateEnum(status);
                this.StatusName = statuses[status];
            }
        }

        public DateTime? StartDate { get; }
        public TournamentCaptionData TournamentCaptionData => (TournamentCaptionData)CaptionData;
        public TournamentStatus? Status { get; }
        public string StatusName { get; }
    }
}
