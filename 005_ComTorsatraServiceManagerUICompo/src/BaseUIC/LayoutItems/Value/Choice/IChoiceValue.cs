using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice
{
    /// <summary>
    /// A filter value that is a choice among the items it offers, such as statuses, sites, wallets
    /// or games.
    /// </summary>
    public interface IChoiceValue
    {
        /// <summary>
        /// The items offered, each with the name it is shown by.
        /// </summary>
        IReadOnlyDictionary<object, string> Offered { get; }

        IReadOnlyList<object> Chosen { get; }

        /// <summary>
        /// Chooses the items, all of them offered.
        /// </summary>
        void Choose(IReadOnlyList<object> items);
    }
}
