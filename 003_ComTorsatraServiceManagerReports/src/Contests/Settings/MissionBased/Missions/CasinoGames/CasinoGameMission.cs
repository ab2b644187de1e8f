/*
 * Abstract base for casino-game missions. It adds a games filter id and a list of per-currency
 * minimum bets per round to Mission; both are freely settable with no checks.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames
{
    internal abstract class CasinoGameMission : Mission
    {
        protected CasinoGameMission(IReadOnlyList<MissionName> names) : base(names)
        {
        }

        public BLBaseGUID GamesFilterId { get; set; }
        public IReadOnlyList<CurrencyMoney> MinBetPerRound { get; set; }
    }
}
