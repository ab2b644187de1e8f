/*
 * Holds the settings of a mission where players must play a number of tournaments, plus an
 * optional outcome condition (PlayerMust) with an accompanying number. The tournament count is
 * guarded in its setter, so the constructor throws too when given zero.
 * PlayTournamentsMissionPlayerMustEnumConverter pairs each of nine enum values with the same-named
 * GUID from a BLPlayTournamentsMissionPlayerMust constants object. The transport converter and the
 * view model use it to translate between the enum and server ids.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments
{
    // ReSharper disable once ClassCanBeSealed.Global
    internal class PlayTournamentsMission : PokerTournamentsMission
    {
        private int tournaments;
        
		public PlayTournamentsMission(IReadOnlyList<MissionName> names, int tournaments) : base(names)
        {
            // Assigning through the property rather than the field makes the zero check apply at
            // construction as well.
            Tournaments = tournaments;
        }

        public override MissionType MissionType => MissionType.PlayTournaments;

        public int Tournaments
        {
            get => tournaments;
            set
            {
                // Zero throws TorsatraException. Every other value is stored as given.
                if (value == 0) throw new TorsatraException("Tournaments cant be zero");
                tournaments = value;
            }
        }

        /// <summary>
        /// Null means no outcome condition; the transport converter then leaves playerMust unset.
        /// </summary>
        public PlayTournamentsMissionPlayerMust? PlayerMust { get; set; }

        /// <summary>
        /// The view model writes Place here only for TakePlace or ReachTop, and sets it to 0 when
        /// the condition is disabled.
        /// </summary>
        public int PlayerMustNumber { get; set; }
    }

    /// <summary>
    /// Keys come from the constants object passed in, so each use builds the converter from the
    /// current session's constants.
    /// </summary>
    internal class PlayTournamentsMissionPlayerMustEnumConverter : GuidEnumConverter<PlayTournamentsMissionPlayerMust>
    {
        public PlayTournamentsMissionPlayerMustEnumConverter(BLPlayTournamentsMissionPlayerMust playTournamentsMissionPlayerMust) : base(
            new Dictionary<PlayTournamentsMissionPlayerMust, BLBaseGUID>
			{
				[PlayTournamentsMissionPlayerMust.EliminatedFirst] = playTournamentsMissionPlayerMust.EliminatedFirst,
				[PlayTournamentsMissionPlayerMust.EliminatedOnBubble] = playTournamentsMissionPlayerMust.EliminatedOnBubble,
				[PlayTournamentsMissionPlayerMust.ReachPrizes] = playTournamentsMissionPlayerMust.ReachPrizes,
				[PlayTournamentsMissionPlayerMust.ReachTop] = playTournamentsMissionPlayerMust.ReachTop,
				[PlayTournamentsMissionPlayerMust.ReachedFinalTable] = playTournamentsMissionPlayerMust.ReachedFinalTable,
				[PlayTournamentsMissionPlayerMust.TakePlace] = playTournamentsMissionPlayerMust.TakePlace,
				[PlayTournamentsMissionPlayerMust.WonTicket] = playTournamentsMissionPlayerMust.WonTicket,
				[PlayTournamentsMissionPlayerMust.WinNothing] = playTournamentsMissionPlayerMust.WinNothing,
				[PlayTournamentsMissionPlayerMust.EliminatedBeforePrizes] = playTournamentsMissionPlayerMust.EliminatedBeforePrizes
			})
        {
        }
    }
}
