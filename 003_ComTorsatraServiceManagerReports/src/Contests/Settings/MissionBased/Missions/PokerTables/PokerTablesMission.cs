using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables
{
    /// <summary>
    /// Base for missions played at poker tables: the tables filter and the raked-hand and
    /// three-player conditions.
    /// </summary>
    internal abstract class PokerTablesMission : Mission
    {
        protected PokerTablesMission(IReadOnlyList<MissionName> names) : base(names)
        {
        }

        public BLBaseGUID TablesFilterRuleId { get; set; }
        public bool MustBeRaked { get; set; }
        public bool MinThreeActivePlayers { get; set; }
    }
}
