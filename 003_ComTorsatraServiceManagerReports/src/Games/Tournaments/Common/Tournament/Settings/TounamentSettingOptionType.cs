namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings
{
    /// <summary>
    /// The options of a tournament setting that are switched on and off by a check box.
    /// </summary>
    internal enum TounamentSettingOptionType
    {
        Addon,

        BountyJackpot,

        DealMaking,

        GuaranteedPrize,

        LateRegistration,

        LateRegistrationProtection,

        MoveBuyIn,

        MultiEntry,

        MultipleKnockout,

        Password,

        PauseOnFinal,

        Rebuys,

        ReEntry,

        Shootout,

        SingleKnockout,

        TimeLimited
    }
}
