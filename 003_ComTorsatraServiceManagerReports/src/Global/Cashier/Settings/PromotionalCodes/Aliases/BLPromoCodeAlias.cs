using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases
{
    /// <summary>
    /// Whether an alias can still be used.
    /// </summary>
    public enum PromoCodeAliasStatus
    {
        Active,
        Used
    }

    /// <summary>
    /// One alias of a promotional code: a code of its own that gives what the code gives, once.
    /// </summary>
    public class BLPromoCodeAlias
    {
        public BLPromoCodeAlias(TPromoCodeAlias transport, IServer server)
        {
            Guid = new BLBaseGUID(transport.guid);
            Name = transport.name;
            Status = transport.used ? PromoCodeAliasStatus.Used : PromoCodeAliasStatus.Active;
        }

        public BLBaseGUID Guid { get; }

        public string Name { get; }

        public PromoCodeAliasStatus Status { get; }
    }

    /// <summary>
    /// Exported aliases as CSV text.
    /// </summary>
    public class BLAliasesExport
    {
        public BLAliasesExport(string data)
        {
            Data = data;
        }

        public string Data { get; }
    }
}
