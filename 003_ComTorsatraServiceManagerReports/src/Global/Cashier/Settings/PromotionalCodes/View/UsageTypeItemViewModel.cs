using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// One way a code can be used, offered as a choice; IsChanged marks it when comparing versions.
    /// </summary>
    public class UsageTypeItemViewModel : ItemViewModel<PromoUsageType>
    {
        public UsageTypeItemViewModel(PromoUsageType key, string value)
            : base(key, value)
        {
        }

        private bool isChanged;

        public bool IsChanged
        {
            get => isChanged;
            set => SetPropertyValue(ref isChanged, value);
        }
    }
}
