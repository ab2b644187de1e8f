namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// The licensed features of a server that reports, columns and filter fields depend on. A
    /// server reports each at the login by this name; ServerFeatures gives FeatureManager those
    /// it licenses.
    /// </summary>
    public enum FeatureKeys
    {
        AVATARS,

        BAD_BEAT_JACKPOT,

        BLACK_LIST,

        BOOST_POKER,

        BOUNTY_JACKPOT,

        CGCLUBS_SPECIFIC,

        CHINESE_POKER_RING_GAMES,

        COMP_POINTS,

        DANISH_SLOT,

        DEPOSIT_LIMITS,

        DEPOSITS,

        EMAIL_NOTIFICATION,

        FACE_ACCOUNTING,

        GAME_MACHINES,

        GAME_ROOMS,

        /// <summary>
        /// What every server has: FeatureManager grants it without looking at the server.
        /// </summary>
        GENERAL,

        HUD,

        KNOCKOUT_TOURNAMENTS,

        MULTIPLE_GENERAL_WALLETS,

        POKER_LIVE_TOURNAMENTS,

        POKER_RING_GAMES,

        POKER_TOURNAMENTS,

        PROMOTIONAL_CODES,

        SATELLITES,

        SEX,

        SHORT_ID,

        SMS_NOTIFICATION,

        SMS_TEMPLATE_ID,

        SSN,

        SUSPICION_PLAYER_BETPAYOUT,

        TAGS,

        TICKETS,

        TRANSACTION_FEES_FROM_USERS,

        WINDFALL
    }
}
