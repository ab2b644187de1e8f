/*
 * Maps the three promotional code usage types between the server ids held in the given
 * `BLTransactionPromoCodeType` and `PromoUsageType` values. Both directions use only those three
 * ids, so the instance must be built with the set that the server in use sends.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// Maps the usage types between the server's ids and the enum, both ways.
    /// </summary>
    public class PromoUsageTypeEnumConverter
    {
        private readonly BLTransactionPromoCodeType types;

        public PromoUsageTypeEnumConverter(BLTransactionPromoCodeType types)
        {
            this.types = types;
        }

        public PromoUsageType CreateEnum(BLBaseGUID id)
        {
            // The ids are compared with `Equals` in this order. An id that matches none of the
            // three falls through to the exception.
            if (Equals(id, types.NewUser))
            {
                return PromoUsageType.NewUser;
            }

            if (Equals(id, types.ExistingUserAndDeposit))
            {
                return PromoUsageType.ExistingUserAndDeposit;
            }

            if (Equals(id, types.ExistingUser))
            {
                return PromoUsageType.ExistingUser;
            }

            // Any id other than the three known ones fails loudly rather than being mapped to a
            // default.
            throw new ArgumentOutOfRangeException(nameof(id), $"Unknown promotional code usage type {id}");
        }

        public BLBaseGUID CreateId(PromoUsageType usageType)
        {
            switch (usageType)
            {
                case PromoUsageType.NewUser:
                    return types.NewUser;
                case PromoUsageType.ExistingUserAndDeposit:
                    return types.ExistingUserAndDeposit;
                case PromoUsageType.ExistingUser:
                    return types.ExistingUser;
                default:
                    // An enum value outside the three cases, such as a cast integer, throws.
                    throw new ArgumentOutOfRangeException(nameof(usageType));
            }
        }
    }
}
