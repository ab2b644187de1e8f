namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View
{
    /// <summary>
    /// Sent by the mission window when a mission is created or saved, so the contest's mission
    /// list shows it.
    /// </summary>
    internal class MissionSavedMessage
    {
        public MissionSavedMessage(Mission mission)
        {
            Mission = mission;
        }

        public Mission Mission { get; }
    }
}
