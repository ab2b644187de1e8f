/*
 * Names each documentation page the editors can link to as a shared WebDocPage built from the
 * page's file name. The fields are static readonly, so each page object is created once, in field
 * order, when the class is first used; every caller gets that same instance, and the fields cannot
 * be reassigned. Callers pick a page by field, but only the string argument reaches WebDocPage, so
 * renaming a field changes no link while editing a file name changes where the link points.
 */
namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// The pages of the online documentation the editors link to; each path is under the server's
    /// documentation site (WebDocPageUrl) and named after its page.
    /// </summary>
    public static class WebDocPages
    {
        /// <summary>
        /// Field names follow the file names: DOCS_URL_ plus the name without .html, upper-cased,
        /// with hyphens turned into underscores, so all-in-or-fold.html becomes
        /// DOCS_URL_ALL_IN_OR_FOLD. The fields are listed in ordinal order of their names, so a new
        /// page goes in at its place in that order.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_ALL_IN_OR_FOLD = new WebDocPage("all-in-or-fold.html");

        public static readonly WebDocPage DOCS_URL_BBJ_START = new WebDocPage("bbj-start.html");

        public static readonly WebDocPage DOCS_URL_BOMB_POT = new WebDocPage("bomb-pot.html");

        public static readonly WebDocPage DOCS_URL_BOUNTY_JACKPOT = new WebDocPage("bounty-jackpot.html");

        public static readonly WebDocPage DOCS_URL_CHINESE_POKER_CREATION = new WebDocPage("chinese-poker-creation.html");

        /// <summary>
        /// The contests- pages are grouped by the segment after contests-: cashdrop, hcl, lottery,
        /// mb, optin, prizes and tlt. Each group has a -start page, and within a group,
        /// contests-cashdrop-how-to-differ-prizes-by-stakes sorts before contests-cashdrop-start
        /// because h comes before s.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_CONTESTS_CASHDROP_HOW_TO_DIFFER_PRIZES_BY_STAKES = new WebDocPage("contests-cashdrop-how-to-differ-prizes-by-stakes.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_CASHDROP_START = new WebDocPage("contests-cashdrop-start.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_HCL_START = new WebDocPage("contests-hcl-start.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_LOTTERY_START = new WebDocPage("contests-lottery-start.html");

        /// <summary>
        /// The mb group has one page per task besides its -start page. MB_START lands between
        /// MB_PLAY_TOURNAMENTS_START and MB_WIN_HANDS_AGAINST_COMBINATION by plain ordinal order,
        /// not at the top of the group.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_CONTESTS_MB_ACCUMULATE_WINNINGS = new WebDocPage("contests-mb-accumulate-winnings.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_MB_KICK_PLAYERS_START = new WebDocPage("contests-mb-kick-players-start.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_MB_PLAY_HANDS_START = new WebDocPage("contests-mb-play-hands-start.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_MB_PLAY_TOURNAMENTS_START = new WebDocPage("contests-mb-play-tournaments-start.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_MB_START = new WebDocPage("contests-mb-start.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_MB_WIN_HANDS_AGAINST_COMBINATION = new WebDocPage("contests-mb-win-hands-against-combination.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_OPTIN_START = new WebDocPage("contests-optin-start.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_PRIZES_START = new WebDocPage("contests-prizes-start.html");

        public static readonly WebDocPage DOCS_URL_CONTESTS_TLT_START = new WebDocPage("contests-tlt-start.html");

        /// <summary>
        /// These use contest- in the singular, unlike the contests- group above; CONTEST_ sorts
        /// after CONTESTS_ because S comes before the underscore in ordinal order.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_CONTEST_HIDE = new WebDocPage("contest-hide.html");

        public static readonly WebDocPage DOCS_URL_CONTEST_SCHEDULE = new WebDocPage("contest-schedule.html");

        /// <summary>
        /// Both create- pages sort after the contest- pages because CONT comes before CREA.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_CREATE_TOURNAMENT_JACKPOT_START = new WebDocPage("create-tournament-jackpot-start.html");

        public static readonly WebDocPage DOCS_URL_CREATE_WINDFALL_ADDITIONAL_OPTIONS = new WebDocPage("create-windfall-additional-options.html");

        public static readonly WebDocPage DOCS_URL_FLIPOUT = new WebDocPage("flipout.html");

        public static readonly WebDocPage DOCS_URL_HOW_TO_CREATE_MB_CONTEST = new WebDocPage("how-to-create-mb-contest.html");

        /// <summary>
        /// One general page for poker game settings is followed by its sub-pages, all sharing the
        /// other-settings-poker-games- prefix.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_OTHER_SETTINGS_POKER_GAMES = new WebDocPage("other-settings-poker-games.html");

        public static readonly WebDocPage DOCS_URL_OTHER_SETTINGS_POKER_GAMES_BUYIN_OBLIGATION = new WebDocPage("other-settings-poker-games-buyin-obligation.html");

        public static readonly WebDocPage DOCS_URL_OTHER_SETTINGS_POKER_GAMES_CARD_ANIMATION_TIME = new WebDocPage("other-settings-poker-games-card-animation-time.html");

        public static readonly WebDocPage DOCS_URL_OTHER_SETTINGS_POKER_GAMES_CARD_DEALING_DELAYS = new WebDocPage("other-settings-poker-games-card-dealing-delays.html");

        public static readonly WebDocPage DOCS_URL_OTHER_SETTINGS_POKER_GAMES_INACTIVITY_SETTINGS = new WebDocPage("other-settings-poker-games-inactivity-settings.html");

        public static readonly WebDocPage DOCS_URL_OTHER_SETTINGS_POKER_GAMES_REMATCH = new WebDocPage("other-settings-poker-games-rematch.html");

        public static readonly WebDocPage DOCS_URL_OTHER_SETTINGS_POKER_GAMES_TIMEOUTS = new WebDocPage("other-settings-poker-games-timeouts.html");

        public static readonly WebDocPage DOCS_URL_POKER_LIVE_TOURNAMENT_START = new WebDocPage("poker-live-tournament-start.html");

        /// <summary>
        /// poker-tables-button-blind-start uses the plural tables, while the poker-table- pages
        /// after it use the singular; the plural sorts first for the same reason CONTESTS_ comes
        /// before CONTEST_.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_POKER_TABLES_BUTTON_BLIND_START = new WebDocPage("poker-tables-button-blind-start.html");

        public static readonly WebDocPage DOCS_URL_POKER_TABLE_BBJ = new WebDocPage("poker-table-bbj.html");

        public static readonly WebDocPage DOCS_URL_POKER_TABLE_CAP = new WebDocPage("poker-table-cap.html");

        public static readonly WebDocPage DOCS_URL_POKER_TABLE_GAME_SPEED_MODE = new WebDocPage("poker-table-game-speed-mode.html");

        /// <summary>
        /// The policy-rule- pages share one prefix, one page per rule, ordered by the rule segment.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_POLICY_RULE_EQUALLY_50_BY_CHIPS = new WebDocPage("policy-rule-equally-50-by-chips.html");

        public static readonly WebDocPage DOCS_URL_POLICY_RULE_LOWEST_PRIZE_REST_BY_CHIPS = new WebDocPage("policy-rule-lowest-prize-rest-by-chips.html");

        public static readonly WebDocPage DOCS_URL_POLICY_RULE_RETURN_CONTRIBUTIONS = new WebDocPage("policy-rule-return-contributions.html");

        public static readonly WebDocPage DOCS_URL_POLICY_RULE_TAKE_PRIZE_POOL_TO_HOUSE = new WebDocPage("policy-rule-take-prize-pool-to-house.html");

        public static readonly WebDocPage DOCS_URL_POLICY_RULE_TICKET_TO_ALL = new WebDocPage("policy-rule-ticket-to-all.html");

        public static readonly WebDocPage DOCS_URL_PROMOCODES_START = new WebDocPage("promocodes-start.html");

        public static readonly WebDocPage DOCS_URL_REMOTE_GAMES = new WebDocPage("remote-games.html");

        /// <summary>
        /// standard-avatars and system-avatars are separate pages with separate fields.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_STANDARD_AVATARS = new WebDocPage("standard-avatars.html");

        public static readonly WebDocPage DOCS_URL_SYSTEM_AVATARS = new WebDocPage("system-avatars.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_153738_1 = new WebDocPage("tbd-link-153738-1.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_153738_2 = new WebDocPage("tbd-link-153738-2.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_154086_2 = new WebDocPage("tbd-link-154086-2.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_154086_3 = new WebDocPage("tbd-link-154086-3.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_154086_4 = new WebDocPage("tbd-link-154086-4.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_154086_5 = new WebDocPage("tbd-link-154086-5.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_154086_6 = new WebDocPage("tbd-link-154086-6.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_159167_1 = new WebDocPage("tbd-link-159167-1.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_159173_1 = new WebDocPage("tbd-link-159173-1.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_159173_2 = new WebDocPage("tbd-link-159173-2.html");

        public static readonly WebDocPage DOCS_URL_TBD_LINK_159173_3 = new WebDocPage("tbd-link-159173-3.html");

        public static readonly WebDocPage DOCS_URL_TEENPATTI_GAME_TYPE = new WebDocPage("teenpatti-game-type.html");

        /// <summary>
        /// Every tourney- page name ends in -start. In re-buy the hyphen becomes an underscore like
        /// the others, giving TOURNEY_RE_BUY_START.
        /// </summary>
        public static readonly WebDocPage DOCS_URL_TOURNEY_ANONYMOUS_START = new WebDocPage("tourney-anonymous-start.html");

        public static readonly WebDocPage DOCS_URL_TOURNEY_GUARANTEED_START = new WebDocPage("tourney-guaranteed-start.html");

        public static readonly WebDocPage DOCS_URL_TOURNEY_KNOCKOUT_START = new WebDocPage("tourney-knockout-start.html");

        public static readonly WebDocPage DOCS_URL_TOURNEY_MOVE_BUYIN_START = new WebDocPage("tourney-move-buyin-start.html");

        public static readonly WebDocPage DOCS_URL_TOURNEY_PASSWORD_START = new WebDocPage("tourney-password-start.html");

        public static readonly WebDocPage DOCS_URL_TOURNEY_PAUSING_START = new WebDocPage("tourney-pausing-start.html");

        public static readonly WebDocPage DOCS_URL_TOURNEY_RE_BUY_START = new WebDocPage("tourney-re-buy-start.html");
    }
}
