using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// The latest contest run of a contest setting: its stage and when it finishes (UTC).
    /// </summary>
    public class CurrentContest
    {
        public CurrentContest(ContestStatus status, DateTime finishDate)
        {
            Status = status;
            FinishDate = finishDate;
        }

        public ContestStatus Status { get; }

        public DateTime FinishDate { get; }
    }
}
