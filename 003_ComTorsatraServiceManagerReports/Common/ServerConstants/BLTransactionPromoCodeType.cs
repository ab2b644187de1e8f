/*
 * Holds the server's ids of the three promo code usage types and, in a second class, the two promo
 * code statuses. Both classes copy their ids from a transport object once at construction into
 * get-only properties.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The server's ids of the promotional code usage types.
    /// </summary>
    public class BLTransactionPromoCodeType
    {
        public BLTransactionPromoCodeType(TTransactionPromoCodeType transport)
        {
            // A null transport leaves NewUser, ExistingUserAndDeposit and ExistingUser all null.
            NewUser = transport?.newUser.GetBaseGUID();
            ExistingUserAndDeposit = transport?.existingUserAndDeposit.GetBaseGUID();
            ExistingUser = transport?.existingUser.GetBaseGUID();
        }

        public BLBaseGUID NewUser { get; }

        public BLBaseGUID ExistingUserAndDeposit { get; }

        public BLBaseGUID ExistingUser { get; }
    }

    /// <summary>
    /// The server's ids of the promotional code statuses.
    /// </summary>
    public class BLTransactionPromoCodeStatus
    {
        public BLTransactionPromoCodeStatus(TTransactionPromoCodeStatus transport)
        {
            // As above, a null transport makes ?. skip both reads, so Active and Inactive stay
            // null.
            Active = transport?.active.GetBaseGUID();
            Inactive = transport?.inactive.GetBaseGUID();
        }

        public BLBaseGUID Active { get; }

        public BLBaseGUID Inactive { get; }
    }
}
