using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.TooItems
{
    /// <summary>
    /// An extra item of a report's toolbar; reports derive their buttons and editors from it.
    /// </summary>
    public abstract class BaseToolItemViewModel : BaseViewModel
    {
        protected BaseToolItemViewModel(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; }
    }
}
