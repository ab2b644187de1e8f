namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Bool
{
    /// <summary>
    /// A check box, with the text shown to its right; a three-state one (yes, no, or either: none)
    /// for a bool?.
    /// </summary>
    public class BoolLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<bool?>
    {
        public BoolLayoutItemValueViewModel(string rightText, bool isThreeState = false)
        {
            RightText = rightText;
            IsThreeState = isThreeState;
        }

        public string RightText { get; }

        public bool IsThreeState { get; }
    }
}
