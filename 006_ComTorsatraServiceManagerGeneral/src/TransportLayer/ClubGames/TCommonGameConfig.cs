using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The settings every poker game shares: timeouts and delays, animations, inactivity kicks,
    /// rematch and the ticket expiration reminder. Unset values are left as the server has them.
    /// </summary>
    [Serializable]
    public class TCommonGameConfig : TBaseTransportObject
    {
        public TTimeConfig timeConfig;

        public TAnimationConfigs animationConfigs;

        public int? kickInactivePlayersFromTableAfterHands;

        public bool? playSameSng;

        public bool? rematchInHuSng;

        public TTicketExpirationReminderConfig ticketExpirationReminderConfig;
    }

    /// <summary>
    /// The timeouts and delays of the poker games, in the units their names give.
    /// </summary>
    [Serializable]
    public class TTimeConfig : TBaseTransportObject
    {
        public long? timeToBuyChipsMillis;

        public long? timeToPostStraddleMillis;

        public long? timeToShowMuckPocketCardsMillis;

        public long? showCanceledTournamentsTimeoutMillis;

        public long? delayBeforeStartingFirstHandMillis;

        public long? delayBetweenHandsMillis;

        public long? delayAfterBettingRoundMillis;

        public long? delayAfterBettingRoundWhenAllGoAllInMillis;

        public long? showWinnerCombinationMillis;

        public long? showBbjAnimationMillis;

        public long? showKoAnimationMillis;

        public long? showBountyJpAnimationMillis;

        public long? buyInLimitPeriodMillis;

        public long? kickInactivePlayersFromTableAfterMillis;

        public int? kickInactivePlayersFromBoostAfterMinutes;

        public int? unregisterLoggedOutPlayersFromSngAfterMinutes;

        public int? timeToAcceptRejectRematchSeconds;

        public long? chineseDelayBetweenRoundsMillis;

        public long? chineseShowWinnerCombinationMillis;
    }

    /// <summary>
    /// The animations of busted players (knock-out and other tournaments) and of the bomb pot.
    /// </summary>
    [Serializable]
    public class TAnimationConfigs : TBaseTransportObject
    {
        public TAnimationConfig bustedKo;

        public TAnimationConfig bustedNonKo;

        public TAnimationConfig bombPot;
    }

    /// <summary>
    /// One animation: on or off, how long it plays, the server's default file and the file that
    /// replaces it (none while the default plays).
    /// </summary>
    [Serializable]
    public class TAnimationConfig : TBaseTransportObject
    {
        public bool enabled;

        public long timeMillis;

        public TFileStorageItem defaultFile;

        public TFileStorageItem file;
    }

    /// <summary>
    /// The email that reminds players of expiring tickets: its template and how long before the
    /// expiry (a count of periods of a type) it is sent.
    /// </summary>
    [Serializable]
    public class TTicketExpirationReminderConfig : TBaseTransportObject
    {
        public TNamedEmailTemplate template;

        public int period;

        public TGuid periodType;
    }
}
