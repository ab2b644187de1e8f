using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    /// <summary>
    /// The states of a player's tournament entry.
    /// </summary>
    internal enum TournamentPlayerStatus
    {
        Registered,

        Playing,

        Finished,

        Unregistered
    }

    /// <summary>
    /// Maps each state to the server's id of it and back.
    /// </summary>
    internal class TournamentPlayerStatusEnumConverter : GuidEnumConverter<TournamentPlayerStatus>
    {
        public TournamentPlayerStatusEnumConverter(BLTournamentPlayerStatus statuses)
            : base(new Dictionary<TournamentPlayerStatus, BLBaseGUID>
            {
                [TournamentPlayerStatus.Registered] = statuses.Registered,
                [TournamentPlayerStatus.Playing] = statuses.Playing,
                [TournamentPlayerStatus.Finished] = statuses.Finished,
                [TournamentPlayerStatus.Unregistered] = statuses.Unregistered
            })
        {
        }
    }
}
