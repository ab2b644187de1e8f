using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View
{
    /// <summary>
    /// The editor of one mission type's own settings, as the mission window drives it: filled from
    /// the contest's data, loaded from a mission, and creating or saving one.
    /// </summary>
    internal interface IMissionDetailsViewModel
    {
        bool IsMissionEditable { get; set; }

        WebDocPage WebDocPage { get; }

        void Init(MissionBasedContestBean bean);

        void SetReadOnly(bool isReadonly);

        Mission CreateMission(IReadOnlyList<MissionName> names);

        void SetMission(Mission mission);

        void SaveMission(Mission mission);
    }
}
