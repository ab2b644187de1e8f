namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// A players filter of the old kind, stored in the code itself rather than as an access rule;
    /// kept as the server gave it and compared by its text.
    /// </summary>
    public class PromoCodeLimitsOldPlayersFilter
    {
        public PromoCodeLimitsOldPlayersFilter(string description)
        {
            Description = description;
        }

        public string Description { get; }

        public override bool Equals(object obj)
        {
            return obj is PromoCodeLimitsOldPlayersFilter other && Description == other.Description;
        }

        public override int GetHashCode()
        {
            return Description?.GetHashCode() ?? 0;
        }
    }
}
