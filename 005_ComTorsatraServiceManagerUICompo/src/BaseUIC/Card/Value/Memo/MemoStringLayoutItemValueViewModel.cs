using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Memo
{
    /// <summary>
    /// Multi-line text editor, with the field's input mask and format.
    /// </summary>
    public class MemoStringLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<string>
    {
        public MemoStringLayoutItemValueViewModel(ValidityData validityData, DescWrapper propDescWrapper)
        {
            ValidityData = validityData;
            DisplayFormat = propDescWrapper.DisplayFormat;
        }

        /// <summary>
        /// The input mask; null when the text is free.
        /// </summary>
        public ValidityData ValidityData { get; }

        public string DisplayFormat { get; }
    }
}
