/*
 * Holds the settings of a mission-based contest: a hide-leaderboard flag and a list of missions.
 * The constructor copies the given list. CloneMissions swaps each mission for its Clone, which
 * also clears Paused.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions;
using Com.Torsatra.ServiceManager.TransportLayer;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased
{
    internal class MissionBasedContestSettingParameters : ContestSettingParameters
    {
        public MissionBasedContestSettingParameters(
            bool hideLeaderboard,
            IReadOnlyList<Mission> missions)
        {
            HideLeaderboard = hideLeaderboard;
            Missions = missions.ToList();
        }

        public bool HideLeaderboard { get; }
        public List<Mission> Missions { get; private set; }

        public void CloneMissions()
        {
            // Replaces the list with a new one of clones, so later edits to the list no longer
            // reach the original missions.
            Missions = Missions.Select(mission => mission.Clone()).ToList();
        }
    }
}
