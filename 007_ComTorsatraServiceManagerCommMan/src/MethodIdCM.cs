namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// The methods of the server's main service that the client calls.
    /// </summary>
    public static class MethodIdCM
    {
        /// <summary>
        /// Logs an administrator in: TLoginArgs in, TLoginResult or a logic error out.
        /// </summary>
        public static readonly MethodId LOGIN = new MethodId(nameof(LOGIN));

        /// <summary>
        /// Loads the rows of a report: the report filter's transport in, the rows that match it out.
        /// No file of the program names the report-list calls, so all reports share this one.
        /// </summary>
        public static readonly MethodId GET_REPORT = new MethodId(nameof(GET_REPORT));

        /// <summary>
        /// Saves an object edited in its card: the object's transport in, the stored object out as
        /// the changed object.
        /// </summary>
        public static readonly MethodId SAVE_OBJECT = new MethodId(nameof(SAVE_OBJECT));

        /// <summary>
        /// Activates or deactivates a medal: its guid and the new state (true for active) in.
        /// </summary>
        public static readonly MethodId ACTIVATE_DEACTIVATE_MEDAL = new MethodId(nameof(ACTIVATE_DEACTIVATE_MEDAL));

        public static readonly MethodId ANALYZE_JACKPOT_USAGES_IN_TOURNAMENTS = new MethodId(nameof(ANALYZE_JACKPOT_USAGES_IN_TOURNAMENTS));

        public static readonly MethodId ARCHIVE_NEWS = new MethodId(nameof(ARCHIVE_NEWS));

        public static readonly MethodId CREATE_BAD_BEAT_JACKPOT = new MethodId(nameof(CREATE_BAD_BEAT_JACKPOT));

        public static readonly MethodId CREATE_BOUNTY_JACKPOT = new MethodId(nameof(CREATE_BOUNTY_JACKPOT));

        public static readonly MethodId CREATE_MEDAL = new MethodId(nameof(CREATE_MEDAL));

        public static readonly MethodId CREATE_RAKE_STRUCTURE = new MethodId(nameof(CREATE_RAKE_STRUCTURE));

        /// <summary>
        /// Creates a poker table group (or boost pool): TPokerTableGroup in, its list row out as the
        /// changed object.
        /// </summary>
        public static readonly MethodId CREATE_POKER_TABLE_GROUP = new MethodId(nameof(CREATE_POKER_TABLE_GROUP));

        public static readonly MethodId CREATE_TOURNAMENT_JACKPOT = new MethodId(nameof(CREATE_TOURNAMENT_JACKPOT));

        public static readonly MethodId DELETE_MEDAL = new MethodId(nameof(DELETE_MEDAL));

        public static readonly MethodId DELETE_NEWS = new MethodId(nameof(DELETE_NEWS));

        public static readonly MethodId DELETE_QUICK_SEAT_BLOCK = new MethodId(nameof(DELETE_QUICK_SEAT_BLOCK));

        public static readonly MethodId GET_QUICK_SEAT_CATEGORY_CONFIG = new MethodId(nameof(GET_QUICK_SEAT_CATEGORY_CONFIG));

        public static readonly MethodId GET_QUICK_SEAT_BLOCKS = new MethodId(nameof(GET_QUICK_SEAT_BLOCKS));

        public static readonly MethodId SAVE_QUICK_SEAT_BLOCKS = new MethodId(nameof(SAVE_QUICK_SEAT_BLOCKS));

        public static readonly MethodId GET_GAME_CLIENTS_APPEARANCE = new MethodId(nameof(GET_GAME_CLIENTS_APPEARANCE));

        public static readonly MethodId SET_GAME_CLIENTS_APPEARANCE = new MethodId(nameof(SET_GAME_CLIENTS_APPEARANCE));

        public static readonly MethodId DELETE_PSEUDONYMS = new MethodId(nameof(DELETE_PSEUDONYMS));

        public static readonly MethodId GET_ADVERTISEMENTS = new MethodId(nameof(GET_ADVERTISEMENTS));

        public static readonly MethodId GET_ADVERTISEMENT_IMAGES = new MethodId(nameof(GET_ADVERTISEMENT_IMAGES));

        public static readonly MethodId GET_AVATARS_PACK = new MethodId(nameof(GET_AVATARS_PACK));

        public static readonly MethodId GET_BAD_BEAT_MIN_COMBINATION_CONFIGS = new MethodId(nameof(GET_BAD_BEAT_MIN_COMBINATION_CONFIGS));

        public static readonly MethodId GET_COMMON_GAME_CONFIG = new MethodId(nameof(GET_COMMON_GAME_CONFIG));

        public static readonly MethodId GET_CONTEST_SETTING = new MethodId(nameof(GET_CONTEST_SETTING));

        public static readonly MethodId GET_HCL_GAME_TYPE_CONFIGS = new MethodId(nameof(GET_HCL_GAME_TYPE_CONFIGS));

        public static readonly MethodId GET_SCL_GAME_TYPE_CONFIGS = new MethodId(nameof(GET_SCL_GAME_TYPE_CONFIGS));

        public static readonly MethodId GET_TLT_FORMULA_PARAMETERS = new MethodId(nameof(GET_TLT_FORMULA_PARAMETERS));

        public static readonly MethodId GET_DEFAULT_BOUNTY_JACKPOT_SETTINGS = new MethodId(nameof(GET_DEFAULT_BOUNTY_JACKPOT_SETTINGS));

        public static readonly MethodId GET_JACKPOT = new MethodId(nameof(GET_JACKPOT));

        public static readonly MethodId GET_MEDAL = new MethodId(nameof(GET_MEDAL));

        public static readonly MethodId GET_NEWS = new MethodId(nameof(GET_NEWS));

        public static readonly MethodId GET_PLAYER_GAME_RESTRICTIONS = new MethodId(nameof(GET_PLAYER_GAME_RESTRICTIONS));

        public static readonly MethodId GET_PLAYER_PERSONAL = new MethodId(nameof(GET_PLAYER_PERSONAL));

        public static readonly MethodId GET_REGISTRATION_SETTINGS = new MethodId(nameof(GET_REGISTRATION_SETTINGS));

        /// <summary>
        /// The session data of the logged-in administrator: no arguments, TSessionData out.
        /// </summary>
        public static readonly MethodId GET_SESSION_DATA = new MethodId(nameof(GET_SESSION_DATA));

        public static readonly MethodId GET_RAKE_STRUCTURE = new MethodId(nameof(GET_RAKE_STRUCTURE));

        /// <summary>
        /// A poker table group (or boost pool): its guid in, TPokerTableGroup out.
        /// </summary>
        public static readonly MethodId GET_POKER_TABLE_GROUP = new MethodId(nameof(GET_POKER_TABLE_GROUP));

        /// <summary>
        /// The tags given to tables so far (table groups, quick seats...): no arguments, the tags out.
        /// </summary>
        public static readonly MethodId GET_USED_TAGS = new MethodId(nameof(GET_USED_TAGS));

        public static readonly MethodId GET_SUSPICION_SETTINGS = new MethodId(nameof(GET_SUSPICION_SETTINGS));

        public static readonly MethodId PUBLISH_AVATARS_PACKS = new MethodId(nameof(PUBLISH_AVATARS_PACKS));

        public static readonly MethodId PUBLISH_NEWS = new MethodId(nameof(PUBLISH_NEWS));

        public static readonly MethodId SAVE_CONTEST_SETTING = new MethodId(nameof(SAVE_CONTEST_SETTING));

        public static readonly MethodId SET_ADVERTISEMENTS = new MethodId(nameof(SET_ADVERTISEMENTS));

        public static readonly MethodId SET_AVATARS_PACK = new MethodId(nameof(SET_AVATARS_PACK));

        public static readonly MethodId SET_COMMON_GAME_CONFIG = new MethodId(nameof(SET_COMMON_GAME_CONFIG));

        public static readonly MethodId SET_GOLD_JACKPOT_ADJUSTMENT = new MethodId(nameof(SET_GOLD_JACKPOT_ADJUSTMENT));

        public static readonly MethodId SET_IOVATION_SETTINGS = new MethodId(nameof(SET_IOVATION_SETTINGS));

        public static readonly MethodId SET_JACKPOT = new MethodId(nameof(SET_JACKPOT));

        public static readonly MethodId SET_JACKPOT_STATUS = new MethodId(nameof(SET_JACKPOT_STATUS));

        public static readonly MethodId SET_NEWS = new MethodId(nameof(SET_NEWS));

        public static readonly MethodId SET_PLAYER_GAME_RESTRICTIONS = new MethodId(nameof(SET_PLAYER_GAME_RESTRICTIONS));

        public static readonly MethodId SET_PLAYER_PERSONAL = new MethodId(nameof(SET_PLAYER_PERSONAL));

        public static readonly MethodId SET_POKER_TABLE_GROUP_STATUS = new MethodId(nameof(SET_POKER_TABLE_GROUP_STATUS));

        /// <summary>
        /// Replaces the tags of poker table groups: TSetPokerTableGroupTagsArgs in, their list rows out
        /// as the changed objects.
        /// </summary>
        public static readonly MethodId SET_POKER_TABLE_GROUP_TAGS = new MethodId(nameof(SET_POKER_TABLE_GROUP_TAGS));

        public static readonly MethodId SET_PSEUDONYM = new MethodId(nameof(SET_PSEUDONYM));

        public static readonly MethodId SET_QUICK_SEAT_BLOCKS_STATUS = new MethodId(nameof(SET_QUICK_SEAT_BLOCKS_STATUS));

        public static readonly MethodId SET_PSEUDONYMS_CONFIG = new MethodId(nameof(SET_PSEUDONYMS_CONFIG));

        public static readonly MethodId SET_REGISTRATION_SETTINGS = new MethodId(nameof(SET_REGISTRATION_SETTINGS));

        public static readonly MethodId SET_SUSPICION_SETTINGS = new MethodId(nameof(SET_SUSPICION_SETTINGS));

        public static readonly MethodId SET_SYSTEM_AVATARS_PACK = new MethodId(nameof(SET_SYSTEM_AVATARS_PACK));

        public static readonly MethodId SET_WEBMASTER_ADJUSTMENT = new MethodId(nameof(SET_WEBMASTER_ADJUSTMENT));

        public static readonly MethodId UPDATE_MEDAL = new MethodId(nameof(UPDATE_MEDAL));

        public static readonly MethodId UPDATE_RAKE_STRUCTURE = new MethodId(nameof(UPDATE_RAKE_STRUCTURE));

        /// <summary>
        /// Replaces the settings of a kept poker table group: TPokerTableGroup in, its list row out as
        /// the changed object.
        /// </summary>
        public static readonly MethodId UPDATE_POKER_TABLE_GROUP = new MethodId(nameof(UPDATE_POKER_TABLE_GROUP));

        public static readonly MethodId VERIFY_PLAYER = new MethodId(nameof(VERIFY_PLAYER));

        public static readonly MethodId GET_EXTERNAL_REMOTE_GAME_SETTINGS = new MethodId(nameof(GET_EXTERNAL_REMOTE_GAME_SETTINGS));
        public static readonly MethodId GET_REMOTE_GAME_SETTINGS = new MethodId(nameof(GET_REMOTE_GAME_SETTINGS));
        public static readonly MethodId GET_GAME_PARAMETERS_WIZARD = new MethodId(nameof(GET_GAME_PARAMETERS_WIZARD));
        public static readonly MethodId SET_GAME_PARAMETERS_WIZARD = new MethodId(nameof(SET_GAME_PARAMETERS_WIZARD));
        public static readonly MethodId GET_SLOT_POOL_TIMEOUTS_SETTINGS = new MethodId(nameof(GET_SLOT_POOL_TIMEOUTS_SETTINGS));
        public static readonly MethodId SET_EXTERNAL_REMOTE_GAME_SETTINGS = new MethodId(nameof(SET_EXTERNAL_REMOTE_GAME_SETTINGS));
        public static readonly MethodId SET_REMOTE_GAME_SETTINGS = new MethodId(nameof(SET_REMOTE_GAME_SETTINGS));
        public static readonly MethodId SET_SLOT_POOL_TIMEOUTS_SETTINGS = new MethodId(nameof(SET_SLOT_POOL_TIMEOUTS_SETTINGS));
        public static readonly MethodId SET_PLAYER_TOURNAMENT_MONEY_ADJUSTMENT = new MethodId(nameof(SET_PLAYER_TOURNAMENT_MONEY_ADJUSTMENT));

        /// <summary>
        /// Gives each player the same bonus: TGuid[] player ids, the TMoney amount and a comment in; one TPlayerBonus per player changed.
        /// </summary>
        public static readonly MethodId GIVE_BONUS = new MethodId(nameof(GIVE_BONUS));

        /// <summary>
        /// Records a player's activity in a remote system: TRemoteActivityHistory in, the kept one changed.
        /// </summary>
        public static readonly MethodId ADD_REMOTE_ACTIVITY = new MethodId(nameof(ADD_REMOTE_ACTIVITY));
        public static readonly MethodId GET_PAYOUT_TABLE = new MethodId(nameof(GET_PAYOUT_TABLE));
        public static readonly MethodId GET_PAYOUT_TABLE_ITEMS = new MethodId(nameof(GET_PAYOUT_TABLE_ITEMS));
        public static readonly MethodId CREATE_PAYOUT_TABLE = new MethodId(nameof(CREATE_PAYOUT_TABLE));
        public static readonly MethodId UPDATE_PAYOUT_TABLE = new MethodId(nameof(UPDATE_PAYOUT_TABLE));
        public static readonly MethodId GET_CANCELED_TOURNAMENT_STATE = new MethodId(nameof(GET_CANCELED_TOURNAMENT_STATE));
        public static readonly MethodId DISTRIBUTE_CANCELED_TOURNAMENT_PRIZES = new MethodId(nameof(DISTRIBUTE_CANCELED_TOURNAMENT_PRIZES));
        public static readonly MethodId CALCULATE_PRIZE_DISTRIBUTION_RULE_PARAMETERS = new MethodId(nameof(CALCULATE_PRIZE_DISTRIBUTION_RULE_PARAMETERS));
        public static readonly MethodId FIND_TOURNAMENT = new MethodId(nameof(FIND_TOURNAMENT));
        public static readonly MethodId FIND_TOURNAMENT_BY_IDS = new MethodId(nameof(FIND_TOURNAMENT_BY_IDS));
        public static readonly MethodId GET_SHOW_CANCELED_TOURNAMENTS_TIMEOUT = new MethodId(nameof(GET_SHOW_CANCELED_TOURNAMENTS_TIMEOUT));
        public static readonly MethodId GET_TOURNAMENT_SETTING = new MethodId(nameof(GET_TOURNAMENT_SETTING));
        public static readonly MethodId SAVE_TOURNAMENT_SETTING = new MethodId(nameof(SAVE_TOURNAMENT_SETTING));
        /// <summary>
        /// A poker windfall (jackpot Sit'n'Go) setting: its guid in, TPokerWindfallSettings out.
        /// </summary>
        public static readonly MethodId GET_POKER_WINDFALL_SETTINGS = new MethodId(nameof(GET_POKER_WINDFALL_SETTINGS));
        /// <summary>
        /// Keeps a poker windfall setting: TPokerWindfallSettings in, the kept one changed.
        /// </summary>
        public static readonly MethodId SAVE_POKER_WINDFALL_SETTINGS = new MethodId(nameof(SAVE_POKER_WINDFALL_SETTINGS));
        /// <summary>
        /// The levels structures of a kind of tournament: the kind ("Poker" or "Chinese") in,
        /// TPokerLevelsStructureItem[] out.
        /// </summary>
        public static readonly MethodId GET_POKER_LEVELS_STRUCTURES = new MethodId(nameof(GET_POKER_LEVELS_STRUCTURES));
        /// <summary>
        /// Activates or deactivates a promotional code: its guid and the new state (true for active) in.
        /// </summary>
        public static readonly MethodId ACTIVATE_DEACTIVATE_PROMO_CODE = new MethodId(nameof(ACTIVATE_DEACTIVATE_PROMO_CODE));
        /// <summary>
        /// A promotional code: its guid in, TPromoCode out.
        /// </summary>
        public static readonly MethodId GET_PROMO_CODE = new MethodId(nameof(GET_PROMO_CODE));
        /// <summary>
        /// Creates or updates a promotional code: TPromoCode in, its TPromoCodeListItem changed.
        /// </summary>
        public static readonly MethodId SAVE_PROMO_CODE = new MethodId(nameof(SAVE_PROMO_CODE));
        /// <summary>
        /// An affiliate's campaigns: his user type and guid in, TEntityItem out.
        /// </summary>
        public static readonly MethodId GET_USER_CAMPAIGNS = new MethodId(nameof(GET_USER_CAMPAIGNS));
        /// <summary>
        /// A promotional code's aliases as CSV: its guid and whether active and used ones are wanted in, the text out.
        /// </summary>
        public static readonly MethodId EXPORT_PROMO_CODE_ALIASES = new MethodId(nameof(EXPORT_PROMO_CODE_ALIASES));
        /// <summary>
        /// A promotional code's aliases: its guid in, TPromoCodeAlias out.
        /// </summary>
        public static readonly MethodId GET_PROMO_CODE_ALIASES = new MethodId(nameof(GET_PROMO_CODE_ALIASES));
        /// <summary>
        /// Adds aliases to a promotional code: its guid and the count in, the new TPromoCodeAlias out.
        /// </summary>
        public static readonly MethodId ADD_PROMO_CODE_ALIASES = new MethodId(nameof(ADD_PROMO_CODE_ALIASES));
        /// <summary>
        /// Deletes aliases of a promotional code: its guid and the aliases' guids in, the TPromoCodeAlias left out.
        /// </summary>
        public static readonly MethodId DELETE_PROMO_CODE_ALIASES = new MethodId(nameof(DELETE_PROMO_CODE_ALIASES));
        /// <summary>
        /// Finds users by a part of the login: the text in, TFoundUser out.
        /// </summary>
        public static readonly MethodId FIND_USERS = new MethodId(nameof(FIND_USERS));
        /// <summary>
        /// A payment system's settings: its guid in, TPaymentSystemSettings out.
        /// </summary>
        public static readonly MethodId GET_PAYMENT_SYSTEM_SETTINGS = new MethodId(nameof(GET_PAYMENT_SYSTEM_SETTINGS));
        /// <summary>
        /// Keeps a payment system's settings: TPaymentSystemSettings in, its list row changed.
        /// </summary>
        public static readonly MethodId SAVE_PAYMENT_SYSTEM_SETTINGS = new MethodId(nameof(SAVE_PAYMENT_SYSTEM_SETTINGS));

        /// <summary>
        /// The settings of one clan table: its id in, one TClanTableSettings out.
        /// </summary>
        public static readonly MethodId GET_CLAN_TABLE_SETTINGS = new MethodId(nameof(GET_CLAN_TABLE_SETTINGS));

        /// <summary>
        /// A payment system's fees from players for an operation: its id and the operation in, TPaymentSystemFee[] out.
        /// </summary>
        public static readonly MethodId GET_PAYMENT_SYSTEM_FEES = new MethodId(nameof(GET_PAYMENT_SYSTEM_FEES));

        /// <summary>
        /// Keeps a payment system's fees from players for an operation: its id, the operation and TPaymentSystemFee[] in.
        /// </summary>
        public static readonly MethodId SAVE_PAYMENT_SYSTEM_FEES = new MethodId(nameof(SAVE_PAYMENT_SYSTEM_FEES));

        /// <summary>
        /// A payment system's deposit or cashout limits: its id and the kind in, TPaymentSystemLimit[] out.
        /// </summary>
        public static readonly MethodId GET_PAYMENT_SYSTEM_LIMITS = new MethodId(nameof(GET_PAYMENT_SYSTEM_LIMITS));

        /// <summary>
        /// Keeps a payment system's deposit or cashout limits: its id, the kind and TPaymentSystemLimit[] in.
        /// </summary>
        public static readonly MethodId SAVE_PAYMENT_SYSTEM_LIMITS = new MethodId(nameof(SAVE_PAYMENT_SYSTEM_LIMITS));
        /// <summary>
        /// Sends a chat message to the chats of tournament tables: the tables' TGuid[] and the message in.
        /// </summary>
        public static readonly MethodId SEND_TOURNAMENT_TABLES_CHAT_MESSAGE = new MethodId(nameof(SEND_TOURNAMENT_TABLES_CHAT_MESSAGE));

        /// <summary>
        /// The message (e-mail) templates by id and name: a template type in (null for all), TEntityItem[] out.
        /// </summary>
        public static readonly MethodId GET_EMAIL_TEMPLATE_ITEMS = new MethodId(nameof(GET_EMAIL_TEMPLATE_ITEMS));

        /// <summary>
        /// A message (e-mail) template: its id in, one TEmailTemplate out.
        /// </summary>
        public static readonly MethodId GET_EMAIL_TEMPLATE = new MethodId(nameof(GET_EMAIL_TEMPLATE));

        /// <summary>
        /// Keeps a message (e-mail) template: TEmailTemplate in (a null guid for a new one), the kept one changed.
        /// </summary>
        public static readonly MethodId SAVE_EMAIL_TEMPLATE = new MethodId(nameof(SAVE_EMAIL_TEMPLATE));

        /// <summary>
        /// A poker satellite tournament series with its settings: its id in, one TPokerTournamentSeries out.
        /// </summary>
        public static readonly MethodId GET_POKER_TOURNAMENT_SERIES = new MethodId(nameof(GET_POKER_TOURNAMENT_SERIES));

        /// <summary>
        /// Keeps a poker satellite tournament series and its settings: TPokerTournamentSeries in (a null guid for a new one), the kept one changed.
        /// </summary>
        public static readonly MethodId SAVE_POKER_TOURNAMENT_SERIES = new MethodId(nameof(SAVE_POKER_TOURNAMENT_SERIES));
    }
}
