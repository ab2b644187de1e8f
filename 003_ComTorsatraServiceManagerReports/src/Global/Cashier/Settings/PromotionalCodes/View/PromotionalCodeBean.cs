using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// What the promotional code editor is opened with: the code, the operation, the server's
    /// constants and lists, and the features that show or hide its parts.
    /// </summary>
    internal class PromotionalCodeBean
    {
        public OperationType OperationType { get; set; }

        public BLPromoCode PromoCode { get; set; }

        public IReadOnlyList<Language> Languages { get; set; }

        public LanguageCode DefaultLanguageCode { get; set; }

        /// <summary>
        /// Whether players can be referred through a code.
        /// </summary>
        public bool ReferringEnabled { get; set; }

        public bool NewUserPromoUsageEnabled { get; set; }

        public bool DepositsFeatureEnabled { get; set; }

        public IReadOnlyDictionary<BLBaseGUID, string> PeriodUnitTypeNames { get; set; }

        public WebDocPageUrl WebDocPageUrl { get; set; }

        public BLTransactionPromoCodeType TransactionPromoCodeType { get; set; }

        public BLTransactionPromoCodeStatus TransactionPromoCodeStatus { get; set; }

        public IReadOnlyDictionary<BLBaseGUID, string> TransactionPromoCodeStatusesDictionary { get; set; }

        public BLUserTypes UserTypes { get; set; }

        public CurrenciesBean CurrenciesBean { get; set; }

        public IReadOnlyDictionary<BLBaseGUID, string> PaymentSystems { get; set; }

        public IReadOnlyDictionary<string, IReadOnlyList<string>> FacesByDomains { get; set; }

        public IReadOnlyList<BLAccessRuleItem> PlayerFilterItems { get; set; }

        public BonusSettingsBean BonusSettingsBean { get; set; }

        public BonusSettingsData BonusSettingsData => BonusSettingsBean?.BonusSettingsData;

        /// <summary>
        /// The usage types chosen in the editor, kept as the server's ids.
        /// </summary>
        public IReadOnlyList<BLBaseGUID> SelectedUsageTypes { get; private set; } = new List<BLBaseGUID>();

        public void UsageTypesChanged(IReadOnlyList<PromoUsageType> usageTypes)
        {
            var converter = new PromoUsageTypeEnumConverter(TransactionPromoCodeType);
            SelectedUsageTypes = usageTypes.Select(converter.CreateId).ToList();
        }
    }
}
