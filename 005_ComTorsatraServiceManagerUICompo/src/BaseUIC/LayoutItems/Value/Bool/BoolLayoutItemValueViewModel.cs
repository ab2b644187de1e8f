namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Bool
{
    /// <summary>
    /// A check box, with the text shown to its right.
    /// </summary>
    public class BoolLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<bool>
    {
        public BoolLayoutItemValueViewModel(string rightText)
        {
            RightText = rightText;
        }

        public string RightText { get; }
    }
}
