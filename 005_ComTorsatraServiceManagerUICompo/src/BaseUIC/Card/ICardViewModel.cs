namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card
{
    /// <summary>
    /// A view model that shows one object as a card.
    /// </summary>
    public interface ICardViewModel
    {
        /// <summary>
        /// Whether the user may copy the card's values.
        /// </summary>
        bool EnableCopyAndExportData { get; }
    }
}
