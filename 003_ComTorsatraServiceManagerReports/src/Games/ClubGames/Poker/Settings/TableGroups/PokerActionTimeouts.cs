/*
 * Immutable set of poker timeouts in one of two shapes: a single action timeout, or first-street,
 * next-street and fantasy timeouts. Both shapes set the two time banks, and the properties of the
 * shape not used stay at TimeSpan.Zero.
 */
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    public class PokerActionTimeouts
    {
        public PokerActionTimeouts(TimeSpan actionTimeout, TimeSpan initialTimeBank, TimeSpan additionalTimeBank)
        {
            ActionTimeout = actionTimeout;
            InitialTimeBank = initialTimeBank;
            AdditionalTimeBank = additionalTimeBank;
        }
        public PokerActionTimeouts(TimeSpan firstStreetTimeout, TimeSpan nextStreetTimeout,
            TimeSpan fantasyTimeout, TimeSpan initialTimeBank, TimeSpan additionalTimeBank)
        {
            FirstStreetTimeout = firstStreetTimeout;
            NextStreetTimeout = nextStreetTimeout;
            FantasyTimeout = fantasyTimeout;
            InitialTimeBank = initialTimeBank;
            AdditionalTimeBank = additionalTimeBank;
        }

        public TimeSpan FirstStreetTimeout { get; }
        public TimeSpan NextStreetTimeout { get; }
        public TimeSpan FantasyTimeout { get; }
        public TimeSpan ActionTimeout { get; }
        public TimeSpan InitialTimeBank { get; }
        public TimeSpan AdditionalTimeBank { get; }
    }
}
