namespace Com.Torsatra.ServiceManager.CommManagers.DictionaryService
{
    /// <summary>
    /// The methods of the server's dictionary service that the client calls.
    /// </summary>
    public static class DictionaryServiceMethodIdCM
    {
        /// <summary>
        /// The access rules: a user type and access area ids, or the rules' own ids, in; TAccessRuleItem out.
        /// </summary>
        public static readonly DictionaryServiceMethodId GET_ACCESS_RULES = new DictionaryServiceMethodId(nameof(GET_ACCESS_RULES));

        public static readonly DictionaryServiceMethodId GET_ACTIVE_AND_COMPLETED_TOURNAMENTS_BY_SETTINGS = new DictionaryServiceMethodId(nameof(GET_ACTIVE_AND_COMPLETED_TOURNAMENTS_BY_SETTINGS));

        public static readonly DictionaryServiceMethodId GET_BOUNTY_JACKPOT_NAME_LIST = new DictionaryServiceMethodId(nameof(GET_BOUNTY_JACKPOT_NAME_LIST));

        public static readonly DictionaryServiceMethodId GET_JACKPOT_NAME_LIST = new DictionaryServiceMethodId(nameof(GET_JACKPOT_NAME_LIST));

        public static readonly DictionaryServiceMethodId GET_RAKE_STRUCTURE_ITEMS = new DictionaryServiceMethodId(nameof(GET_RAKE_STRUCTURE_ITEMS));

        public static readonly DictionaryServiceMethodId GET_TOURNAMENT_SCHEDULE_NEXT_START = new DictionaryServiceMethodId(nameof(GET_TOURNAMENT_SCHEDULE_NEXT_START));

        public static readonly DictionaryServiceMethodId GET_TOURNAMENT_SCHEDULE_TIMELINE = new DictionaryServiceMethodId(nameof(GET_TOURNAMENT_SCHEDULE_TIMELINE));
    }
}
