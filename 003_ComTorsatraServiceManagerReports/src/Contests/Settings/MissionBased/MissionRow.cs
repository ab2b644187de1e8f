/*
 * Pairs a mission with a flag saying whether it may be edited; both are set once in the
 * constructor.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased
{
    internal class MissionRow
    {
        public MissionRow(Missions.Mission mission, bool editable)
        {
            Editable = editable;
            Mission = mission;
        }

        public bool Editable { get; }
        public Missions.Mission Mission { get; }
    }
}
