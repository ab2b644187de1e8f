/*
 * Lists the stages a tournament goes through and converts each to and from the id the server uses
 * for it. The ids are read from the server's status constants when the converter is built, so each
 * converter belongs to the constants of one server.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    /// <summary>
    /// The stages of a tournament's life.
    /// </summary>
    internal enum TournamentStatus
    {
        Announced,

        Registering,

        Seating,

        LateRegistration,

        Running,

        Dealing,

        Paused,

        Completed,

        Cancelling,

        CanceledBeforeStart,

        CanceledAfter
    }

    /// <summary>
    /// Maps each stage to the server's id of it and back.
    /// </summary>
    internal class TournamentStatusEnumConverter : GuidEnumConverter<TournamentStatus>
    {
        /// <summary>
        /// The dictionary is the whole mapping: each stage is paired with the id of the same name,
        /// so a new stage needs a line here as well.
        /// </summary>
        public TournamentStatusEnumConverter(BLTournamentStatuses statuses)
            : base(new Dictionary<TournamentStatus, BLBaseGUID>
            {
                [TournamentStatus.Announced] = statuses.Announced,
                [TournamentStatus.Registering] = statuses.Registering,
                [TournamentStatus.Seating] = statuses.Seating,
                [TournamentStatus.LateRegistration] = statuses.LateRegistration,
                [TournamentStatus.Running] = statuses.Running,
                [TournamentStatus.Dealing] = statuses.Dealing,
                [TournamentStatus.Paused] = statuses.Paused,
                [TournamentStatus.Completed] = statuses.Completed,
                [TournamentStatus.Cancelling] = statuses.Cancelling,
                [TournamentStatus.CanceledBeforeStart] = statuses.CanceledBeforeStart,
                [TournamentStatus.CanceledAfter] = statuses.CanceledAfter
            })
        {
        }
    }
}
