using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases
{
    /// <summary>
    /// Sent when aliases were added to a code: how many.
    /// </summary>
    public class AliasesAddedMessage
    {
        public AliasesAddedMessage(int count)
        {
            Count = count;
        }

        public int Count { get; }
    }

    /// <summary>
    /// Sent when aliases of a code were deleted: the aliases left.
    /// </summary>
    public class AliasesDeletedMessage
    {
        public AliasesDeletedMessage(IReadOnlyList<BLPromoCodeAlias> remainingAliases)
        {
            RemainingAliases = remainingAliases;
        }

        public IReadOnlyList<BLPromoCodeAlias> RemainingAliases { get; }
    }
}
