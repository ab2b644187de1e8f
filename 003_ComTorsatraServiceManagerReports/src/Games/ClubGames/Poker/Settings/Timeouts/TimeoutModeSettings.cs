/*
 * An immutable holder for three optional decimal timeout values, each set once in the constructor
 * and exposed read-only.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    internal class TimeoutModeSettings
    {
        public TimeoutModeSettings(
            decimal? delayAfterBettingRound,
            decimal? delayBetweenHands,
            decimal? showWinnerCombination
        )
        {
            DelayAfterBettingRound = delayAfterBettingRound;
            DelayBetweenHands = delayBetweenHands;
            ShowWinnerCombination = showWinnerCombination;
        }

        /// <summary>
        /// Nulls are stored as given, because the constructor does no checks or conversions;
        /// changing a value means building a new instance.
        /// </summary>
        public decimal? DelayAfterBettingRound { get; }
        public decimal? DelayBetweenHands { get; }
        public decimal? ShowWinnerCombination { get; }
    }
}
