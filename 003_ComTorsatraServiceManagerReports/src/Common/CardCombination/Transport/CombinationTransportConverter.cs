/*
 * Converts a transport TCombination into a Combination, passing name, group and the pocket-cards
 * flag unchanged and turning guid into a base GUID. Because it is an extension method, a null
 * transport throws NullReferenceException on the first field read.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination.Transport
{
    /// <summary>
    /// Reads a card combination from its transport.
    /// </summary>
    public static class CombinationTransportConverter
    {
        public static Combination Create(this TCombination transport)
        {
            return new Combination(transport.guid.GetBaseGUID(), transport.name, transport.group, transport.canSetPocketCardsInTop3ofFullHouse);
        }
    }
}
