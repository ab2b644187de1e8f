namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// An item of a list limit compared with an earlier version: kept, added or removed.
    /// </summary>
    public class LimitItemViewModel
    {
        public LimitItemViewModel(string name, LimitItemChange change)
        {
            Name = name;
            Change = change;
        }

        public string Name { get; }

        public LimitItemChange Change { get; }
    }

    /// <summary>
    /// How an item of a list limit changed.
    /// </summary>
    public enum LimitItemChange
    {
        None,
        Added,
        Removed
    }
}
