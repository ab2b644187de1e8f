/*
 * Abstract casino-game mission that requires subclasses to provide a settable Rounds count; each
 * subclass supplies its own storage and checks.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames
{
    internal abstract class RoundsMission : CasinoGameMission
    {
        public abstract int Rounds { get; set; }

        protected RoundsMission(IReadOnlyList<MissionName> names) : base(names)
        {
        }
    }
}
