/*
 * Converts a promotional code between the server transport `TPromoCode` and the model
 * `BLPromoCode`, in both directions. `Create` fills in absent limits, usage types and bonus
 * settings before it builds the model. It then builds the nested referrer user and the limits. The
 * two per-period limits are set by separate calls once the model exists. `ConvertToTransport`
 * mirrors that mapping and passes every id through `TLConverter.PrepareGuid`. The two private
 * overloads convert a per-period limit and map null to null.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.Text;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// Converts a promotional code both ways between the model and the server transport.
    /// </summary>
    internal static class PromoCodeTransportConverter
    {
        public static BLPromoCode Create(TPromoCode transport, IServer server)
        {
            // An absent limits block becomes an empty transport, so the model built here always
            // has non-null `Limits`, holding whatever an empty `TPromoCodeLimits` carries.
            var limits = transport.limits ?? new TPromoCodeLimits();
            // Absent descriptions, deposit minimums, payment systems and faces stay null, while
            // absent usage types and bonus settings become empty lists. The referrer user is built
            // only when a referrer id is present, and only then are `referrerName` and
            // `referrerType` read. Two deposit minimums with the same currency make `ToDictionary`
            // throw.
            var promoCode = new BLPromoCode
            {
                Guid = transport.guid.GetBaseGUID(),
                Name = transport.name,
                UseViaAlias = transport.useViaAlias,
                ActiveAliases = transport.activeAliases,
                UsedAliases = transport.usedAliases,
                AliasPrefix = transport.aliasPrefix,
                Descriptions = transport.descriptions?.Select(text => new LocalizedHtmlText(new LanguageCode(text.languageCode), text.text)).ToList(),
                TileColorArgb = transport.tileColor,
                UsageTypes = (transport.usageTypes ?? new TGuid[0]).Select(type => type.GetBaseGUID()).ToList(),
                BonusesSettings = (transport.bonusesSettings ?? new TBaseBonusSetting[0]).Select(setting => setting.Create(server)).ToList(),
                Referrer = transport.referrer == null ? null : new BLUser(server)
                {
                    Guid = transport.referrer.GetBaseGUID(),
                    Name = transport.referrerName,
                    UserType = transport.referrerType.GetBaseGUID()
                },
                ReferrerCampaignId = transport.referrerCampaignId.GetBaseGUID(),
                UsageNumber = transport.usageNumber,
                Status = transport.status.GetBaseGUID(),
                Limits = new BLPromoCodeLimits
                {
                    MaxUsageNumber = limits.maxUsageNumber,
                    MaxUsageNumberPerUser = limits.maxUsageNumberPerUser,
                    ExpirationDate = limits.expirationDate,
                    MinDepositAmount = limits.minDepositAmount?.ToDictionary(amount => amount.currency, amount => amount.amount),
                    AllowedPaymentSystem = limits.allowedPaymentSystem?.Select(id => id.GetBaseGUID()).ToList(),
                    AllowedFaces = limits.allowedFaces?.ToList(),
                    PlayersFilterId = limits.playersFilterId.GetBaseGUID(),
                    OldPlayersFilter = limits.oldPlayersFilter == null ? null : new PromoCodeLimitsOldPlayersFilter(limits.oldPlayersFilter)
                }
            };
            // The per-period limits go through setter methods rather than the initializer. Null is
            // passed when the transport has no such limit.
            promoCode.Limits.SetMaxUsagePerPeriod(Create(limits.maxUsagePerPeriod));
            promoCode.Limits.SetMaxUsagePerUserPerPeriod(Create(limits.maxUsagePerUserPerPeriod));
            return promoCode;
        }

        /// <summary>
        /// `Limits`, `UsageTypes` and `BonusesSettings` are dereferenced without a null check, so
        /// the model must have all three, as any model built by `Create` does. With no referrer,
        /// the referrer id and type are passed to `PrepareGuid` as null and the name is sent as
        /// null.
        /// </summary>
        public static TPromoCode ConvertToTransport(BLPromoCode promoCode)
        {
            var limits = promoCode.Limits;
            return new TPromoCode
            {
                guid = TLConverter.PrepareGuid(promoCode.Guid),
                name = promoCode.Name,
                useViaAlias = promoCode.UseViaAlias,
                activeAliases = promoCode.ActiveAliases,
                usedAliases = promoCode.UsedAliases,
                aliasPrefix = promoCode.AliasPrefix,
                descriptions = promoCode.Descriptions?.Select(text => new TLocalizedText { languageCode = text.LanguageCode.Code, text = text.Text }).ToArray(),
                tileColor = promoCode.TileColorArgb,
                usageTypes = promoCode.UsageTypes.Select(TLConverter.PrepareGuid).ToArray(),
                bonusesSettings = promoCode.BonusesSettings.Select(setting => setting.ConvertToTransport()).ToArray(),
                referrer = TLConverter.PrepareGuid(promoCode.Referrer?.Guid),
                referrerName = promoCode.Referrer?.Name,
                referrerType = TLConverter.PrepareGuid(promoCode.Referrer?.UserType),
                referrerCampaignId = TLConverter.PrepareGuid(promoCode.ReferrerCampaignId),
                usageNumber = promoCode.UsageNumber,
                status = TLConverter.PrepareGuid(promoCode.Status),
                limits = new TPromoCodeLimits
                {
                    maxUsageNumber = limits.MaxUsageNumber,
                    maxUsageNumberPerUser = limits.MaxUsageNumberPerUser,
                    maxUsagePerPeriod = ConvertToTransport(limits.MaxUsagePerPeriod),
                    maxUsagePerUserPerPeriod = ConvertToTransport(limits.MaxUsagePerUserPerPeriod),
                    expirationDate = limits.ExpirationDate,
                    minDepositAmount = limits.MinDepositAmount?.Select(amount => new TCurrencyAmount { currency = amount.Key, amount = amount.Value }).ToArray(),
                    allowedPaymentSystem = limits.AllowedPaymentSystem?.Select(TLConverter.PrepareGuid).ToArray(),
                    allowedFaces = limits.AllowedFaces?.ToArray(),
                    playersFilterId = TLConverter.PrepareGuid(limits.PlayersFilterId),
                    oldPlayersFilter = limits.OldPlayersFilter?.Description
                }
            };
        }

        /// <summary>
        /// A missing per-period limit stays null; otherwise count, length and unit id are copied
        /// one to one.
        /// </summary>
        private static BLUsagePerPeriod Create(TUsagePerPeriod transport)
        {
            return transport == null ? null : new BLUsagePerPeriod { Count = transport.count, Length = transport.length, PeriodUnitType = transport.periodUnitType.GetBaseGUID() };
        }

        /// <summary>
        /// This is the reverse of the overload above: null in gives null out, and the unit id goes
        /// through `PrepareGuid`.
        /// </summary>
        private static TUsagePerPeriod ConvertToTransport(BLUsagePerPeriod value)
        {
            return value == null ? null : new TUsagePerPeriod { count = value.Count, length = value.Length, periodUnitType = TLConverter.PrepareGuid(value.PeriodUnitType) };
        }
    }
}
