using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// The limit of the code's usages overall, shown with the number of times it is used already.
    /// </summary>
    public class MaxUsagesNumberLimitViewModel : NumberLimitViewModel
    {
        private readonly IMessenger messenger;

        public MaxUsagesNumberLimitViewModel(OperationType operationType, IMessenger messenger)
        {
            this.messenger = messenger;
            OperationType = operationType;
        }

        public OperationType OperationType { get; }

        private long usagesNumber;

        public long UsagesNumber
        {
            get => usagesNumber;
            private set => SetPropertyValue(ref usagesNumber, value);
        }

        public void SetUsagesNumber(long value)
        {
            UsagesNumber = value;
        }

        /// <summary>
        /// Tells the per-player limit that the overall limit changed.
        /// </summary>
        protected override void OnValueChanged()
        {
            messenger.Send(new MaxUsagesNumberChangedMessage(Value));
        }
    }

    /// <summary>
    /// Sent when the overall usage limit changes.
    /// </summary>
    public class MaxUsagesNumberChangedMessage
    {
        public MaxUsagesNumberChangedMessage(long value)
        {
            Value = value;
        }

        public long Value { get; }
    }
}
