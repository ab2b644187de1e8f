namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// How a promotional code can be used: by a new player at registration, by an existing player
    /// with a deposit, or by an existing player on its own.
    /// </summary>
    public enum PromoUsageType
    {
        NewUser,
        ExistingUserAndDeposit,
        ExistingUser
    }
}
