/*
 * Holds the reports' fixed English texts as string constants that dialogs, questions and
 * validators read by name. All but one are const fields, which C# copies into each caller when
 * that caller is compiled, so a changed text reaches another assembly only after that assembly is
 * rebuilt; the single property is read at run time instead. Several texts hold a {0}
 * composite-format slot for the caller to fill, such as a count, a name, a status or a currency,
 * while texts without a slot can be shown as they stand.
 */
namespace Com.Torsatra.ServiceManager.Reports.Properties
{
    /// <summary>
    /// The texts of the reports' captions, questions and validation messages.
    /// </summary>
    public static class Resources
    {
        public const string ALLOWED_REBUY_LEVELS_MUST_BE_POSTIVE = "Allowed rebuy levels must be positive";

        public const string ANNOUNCE_PERIOD_VALUE_CANNOT_BE_NULL = "Announce period value cannot be null";

        public const string ANNOUNCMENT_ONLYONCE_UNCORRECT_MESSAGE = "The announcement period is not correct";

        public const string ANONYMOUS = "Anonymous";

        public const string BOOST = "Boost";

        public const string CANCEL = "Cancel";

        public const string CANT_BE_EMPTY = "Can't be empty";

        public const string CASH_DROP_VALIDATION_FEE_LESS_POT = "Cash drop validation fee less pot";

        public const string CASH_DROP_VALIDATION_MAX_FEE_GREATER_FEE = "Cash drop validation max fee greater fee";

        public const string CHIPS_PER_PLAYER_CANT_BE_NULL = "Chips per player can't be null";

        public const string CLONE_CONTEST_SETTING = "Clone contest setting";

        public const string COMPLETED_PERIOD_VALUE_CANNOT_BE_NULL = "Completed period value cannot be null";

        public const string COMP_POINTS_ARE_DISABLED_ON_SERVER = "Comp points are disabled on the server";

        public const string CREATE_CONTEST_SETTING = "Create contest setting";

        public const string CREATE_MEDAL = "Create medal";

        public const string CREATE_POKER_SATELLITE_SERIES = "Create poker satellite series";

        public const string CREATE_TOURNAMENT_JACKPOT = "Create tournament jackpot";

        /// <summary>
        /// The slot takes the status, and the sentence already ends with its own full stop, so a
        /// status of Running reads "The current status is Running."
        /// </summary>
        public const string CURRENT_STATUS_IS_X = "The current status is {0}.";

        /// <summary>
        /// Has no slot; ending in "Continue?", it reads as a yes-or-no question before old data is
        /// overwritten.
        /// </summary>
        public const string DATA_WILL_BE_REPLACED_WITH_NEW_ONES_QUESTION = "The data will be replaced with the new ones. Continue?";

        public const string DEAL_MAKING = "Deal making";

        public const string DELETE_MISSION = "Delete mission";

        public const string EDIT_CONTEST_SETTING = "Edit contest setting";

        public const string EDIT_MEDAL_DIALOG = "Edit medal dialog";

        public const string EDIT_POKER_SATELLITE_SERIES = "Edit poker satellite series";

        public const string EVENT = "Event";

        public const string FREEROLL = "Freeroll";

        public const string GTD = "GTD";

        public const string GUARANTEED_PRIZE_IS_LOWER_TICKET_UP = "The guaranteed prize is lower than the ticket value";

        public const string HIGH_STAKE_CANT_BE_LESS_THAN_LOW_STAKE = "High stake can't be less than low stake";

        /// <summary>
        /// The slot names which amount fell short, e.g. {0} = rebuy gives "The rebuy amount is less
        /// than the initial amount. Increase it to the initial amount?".
        /// </summary>
        public const string INCREASE_AMOUNT_TO_INITIAL_AMOUNT = "The {0} amount is less than the initial amount. Increase it to the initial amount?";

        public const string INDIVIDUAL_FOR_EACH = "Individual for each";

        public const string INDIVIDUAL_PASSWORD_WILL_GENERATED = "An individual password will be generated for each player";

        public const string KNOCKOUT_BOUNTY_MUST_BE_POSITIVE = "Knockout bounty must be positive";

        public const string LEVEL_LENGTH_CANT_BE_NULL = "Level length can't be null";

        public const string LOW_STAKE_CANT_BE_NEGATIVE = "Low stake can't be negative";

        public const string MAKE_DEAL_TIMEOUT_CANT_BE_LESS_THAN = "Make deal timeout can't be less than the minimum";

        public const string MAX_BUYIN_MUST_BE_NOT_LESS_MAX_BUIYIN = "Max buy-in must be not less than min buy-in";

        public const string MAX_REBUYS_MUST_BE_POSITIVE = "Max rebuys must be positive";

        public const string MIN_BUYIN_MUST_BE_NOT_LESS_THAN_ANTE = "Min buy-in must be not less than ante";

        public const string MIN_BUYIN_MUST_BE_NOT_LESS_THAN_LOW_STAKE = "Min buy-in must be not less than low stake";

        public const string MUST_BE_GREATER_THAN_START_DATE = "Must be greater than start date";

        /// <summary>
        /// A property, as validation attributes read their messages by resource name.
        /// </summary>
        public static string NAME_CANT_BE_EMPTY => "Name can't be empty";

        public const string NO_NEW_TOURNAMENTS_WITH_END_DATE = "No new tournaments will start after the end date";

        public const string PAYOUT_TABLE_CANT_BE_EMPTY = "Payout table can't be empty";

        public const string PAYOUT_TABLE_ONLY_FOR_ROOT_TOURNAMENT = "The payout table can be set only for the root tournament";

        public const string PROPOSED_DEAL_TIMEOUT_CANT_BE_LESS_THAN = "Proposed deal timeout can't be less than the minimum";

        public const string QUESTION_DELETE_COLUMNS = "Delete the selected columns?";

        public const string QUESTION_DELETE_ROWS = "Delete the selected rows?";

        public const string QUESTION_DISABLE_CONTEST_JACKPOT = "Disable contest jackpot?";

        public const string QUESTION_DISABLE_JACKPOT = "Disable jackpot?";

        /// <summary>
        /// The singular question has no slot; the plural one below takes the count.
        /// </summary>
        public const string QUESTION_DISABLE_TABLE_GROUP = "Disable table group?";

        /// <summary>
        /// The slot takes the number of groups, e.g. 3 gives "Disable 3 table groups?".
        /// </summary>
        public const string QUESTION_DISABLE_TABLE_GROUPS = "Disable {0} table groups?";

        public const string QUESTION_ENABLE_JACKPOT = "Enable jackpot?";

        public const string QUESTION_ENABLE_TABLE_GROUP = "Enable table group?";

        /// <summary>
        /// Same pattern as the disabling question: the slot takes the count, e.g. 2 gives "Enable 2
        /// table groups?".
        /// </summary>
        public const string QUESTION_ENABLE_TABLE_GROUPS = "Enable {0} table groups?";

        /// <summary>
        /// The slot takes the currency the series would switch to, placed directly before the
        /// question mark.
        /// </summary>
        public const string Q_CHANGE_SERIES_CURRENCY = "Change the currency of the series to {0}?";

        /// <summary>
        /// The slot sits inside escaped double quotes, so a medal named Gold reads: Delete the
        /// medal "Gold"?
        /// </summary>
        public const string Q_DELETE_MEDAL = "Delete the medal \"{0}\"?";

        /// <summary>
        /// Quoted the same way as the medal question, e.g. "Delete the mission "Daily"?" for a
        /// mission named Daily.
        /// </summary>
        public const string Q_DELETE_MISSION = "Delete the mission \"{0}\"?";

        /// <summary>
        /// Singular pool question without a slot; the plural forms below take the number of pools.
        /// </summary>
        public const string Q_DISABLE_POOL = "Disable pool?";

        /// <summary>
        /// The slot takes the count of pools, e.g. 4 gives "Disable 4 pools?".
        /// </summary>
        public const string Q_DISABLE_POOLS = "Disable {0} pools?";

        public const string Q_ENABLE_POOL = "Enable pool?";

        /// <summary>
        /// The slot takes the count of pools, e.g. 4 gives "Enable 4 pools?".
        /// </summary>
        public const string Q_ENABLE_POOLS = "Enable {0} pools?";

        public const string RAKE_STRUCTURE_CANT_BE_EMPTY = "Rake structure can't be empty";

        public const string REBUY = "Rebuy";

        public const string REBUY_AMOUNT_MUST_BE_POSITIVE = "Rebuy amount must be positive";

        public const string REBUY_MUST_BE_POSITIVE = "Rebuy must be positive";

        public const string REBUY_PLUS_ADDON = "Rebuy + add-on";

        public const string SATELLITE_SCHEDULE_END_DATE_HAS_PASSED = "Satellite schedule end date has passed";

        /// <summary>
        /// The slot takes a number of buy-ins, e.g. 12 gives "It takes 12 buy-ins to pay for one
        /// ticket up, more than the minimum players bring."
        /// </summary>
        public const string SATELLITE_TOURNAMENT_WARNING = "It takes {0} buy-ins to pay for one ticket up, more than the minimum players bring.";

        public const string SAVE = "Save";

        public const string SEATING_PERIOD_VALUE_CANNOT_BE_NULL = "Seating period value cannot be null";

        public const string SHOOTOUT = "Shootout";

        public const string SINGLE_FOR_ALL = "Single for all";

        public const string SITES_LIST_MUST_BE_NOT_EMPTY = "Sites list must be not empty";

        public const string TIME_LIMITED = "Time limited";

        public const string TOURNAMENT_START_DATE_HAS_PASSED = "Tournament start date has passed";

        public const string VALUE_CANT_BE_EMPTY = "Value can't be empty";

        public const string VALUE_MUST_BE_POSITIVE = "Value must be positive";

        public const string W_NEW_CAMPAIGN_NAME_NULL = "The name of the new campaign can't be empty";

        /// <summary>
        /// The slot takes the subject placed before the word info, e.g. Player gives "Player info".
        /// </summary>
        public const string X_INFO = "{0} info";

        public const string YOU_CAN_VIEW_SCHEDULE_TAB = "You can view the schedule on the Schedule tab";
    }
}
