using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    /// <summary>
    /// The settings every poker game shares, as the timeouts editor edits them. A null value is
    /// one the editor leaves as the server has it (its feature is off).
    /// </summary>
    public class CommonGameConfig
    {
        public TimeSpan? TimeToBuyChips { get; set; }

        public TimeSpan? TimeToPostStraddle { get; set; }

        public TimeSpan? TimeToShowMuckPocketCards { get; set; }

        public TimeSpan? TimeoutToShowCanceledTournaments { get; set; }

        public TimeSpan? DelayBeforeStartingFirstHand { get; set; }

        public TimeSpan? DelayBetweenHands { get; set; }

        public TimeSpan? DelayAfterBettingRound { get; set; }

        public TimeSpan? DelayAfterBettingRoundWhenAllGoAllIn { get; set; }

        public TimeSpan? ShowWinnersCombination { get; set; }

        public TimeSpan? ShowBbjAnimation { get; set; }

        public TimeSpan? ShowKoAnimation { get; set; }

        public TimeSpan? ShowBountyJpAnimation { get; set; }

        public TimeSpan? BuyInLimitPeriod { get; set; }

        public TimeSpan? KickInactivePlayersFromTableAfterTime { get; set; }

        public TimeSpan? KickInactivePlayersFromBoostAfterTime { get; set; }

        /// <summary>
        /// Minutes.
        /// </summary>
        public int? UnregisterLoggedOutPlayersFromSng { get; set; }

        /// <summary>
        /// Seconds.
        /// </summary>
        public int? TimeToAcceptRejectRematch { get; set; }

        public TimeSpan? ChineseDelayBetweenRounds { get; set; }

        public TimeSpan? ChineseShowWinnerCombination { get; set; }

        public int? KickInactivePlayersFromTableAfterHands { get; set; }

        public bool? RematchHuSng { get; set; }

        public bool? PlaySameSng { get; set; }

        public AnimationConfig BustedPlayerAnimationNonKoTournaments { get; set; }

        public AnimationConfig BustedPlayerAnimationKoTournaments { get; set; }

        public AnimationConfig BombPotAnimation { get; set; }

        /// <summary>
        /// Null unless both the tickets and the email notification features are on.
        /// </summary>
        public BLTicketExpirationReminderConfig TicketExpirationReminderConfig { get; set; }
    }
}
