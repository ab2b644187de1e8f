/*
 * A casino-games mission whose target is an amount of winnings held as Money, with the optional
 * minimum bet inherited from MinBetCasinoGamesMission. The constructor assigns through the Wins
 * setter, so the zero check applies when the mission is created too.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.AccumulateWinnings
{
    internal class AccumulateWinningsMission : MinBetCasinoGamesMission
    {
        private Money wins;

        public AccumulateWinningsMission(IReadOnlyList<MissionName> names, Money wins) : base(names)
        {
            Wins = wins;
        }

        public override MissionType MissionType => Missions.MissionType.AccumulateWinningsInCasinoGames;

        public Money Wins
        {
            get => wins;
            set
            {
                // Only a zero Value is rejected. The exception fires both in the constructor and
                // on later assignments.
                if(value.Value == decimal.Zero) throw new TorsatraException("Wins cant be zero");
                wins = value;
            }
        }
    }
}
