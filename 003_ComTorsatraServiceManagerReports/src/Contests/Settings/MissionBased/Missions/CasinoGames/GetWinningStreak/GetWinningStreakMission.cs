/*
 * A casino-game mission that requires a winning streak of at least three rounds. The constructor
 * and the Rounds setter both go through SetRounds, so the same minimum applies at creation and on
 * later edits.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.GetWinningStreak
{
    internal class GetWinningStreakMission : RoundsMission
    {
        private int rounds;

        public GetWinningStreakMission(IReadOnlyList<MissionName> names, int rounds) : base(names)
        {
            SetRounds(rounds);
        }

        public override MissionType MissionType => Missions.MissionType.GetWinningStreakInCasinoGames;

        public override int Rounds
        {
            get => rounds;
            set => SetRounds(value);
        }

        private void SetRounds(int value)
        {
            // A value of 2 throws; 3 and above are stored.
            if(value < 3) throw new TorsatraException("value cant be less 3");
            rounds = value;
        }
    }
}
