/*
 * Entity identified by a mission group GUID that is set once in the constructor;
 * MissionBasedContestBean carries a list of these.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions
{
    internal class MissionTypeGroup : Entity
    {
        public MissionTypeGroup(BLBaseGUID groupId)
        {
            GroupId = groupId;
        }

        public BLBaseGUID GroupId { get; }
    }
}
