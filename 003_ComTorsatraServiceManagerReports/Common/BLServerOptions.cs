using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The server's defaults: the language, country and wallet new objects start with.
    /// </summary>
    public class BLServerOptions
    {
        public BLServerOptions(TServerOptions transport)
        {
            DefaultLanguageCode = string.IsNullOrEmpty(transport?.defaultLanguageCode) ? null : new LanguageCode(transport.defaultLanguageCode);
            DefaultCountryId = transport?.defaultCountryId.GetBaseGUID();
            DefaultWalletId = transport?.defaultWalletId.GetBaseGUID();
            PlayerEmailConfirmationNewPlayerTemplateId = transport?.playerEmailConfirmationNewPlayerTemplateId.GetBaseGUID();
            PlayerEmailConfirmationExistingPlayerTemplateId = transport?.playerEmailConfirmationExistingPlayerTemplateId.GetBaseGUID();
        }

        public LanguageCode DefaultLanguageCode { get; }

        public BLBaseGUID DefaultCountryId { get; }

        public BLBaseGUID DefaultWalletId { get; }

        /// <summary>
        /// The email template a new player confirms his email with.
        /// </summary>
        public BLBaseGUID PlayerEmailConfirmationNewPlayerTemplateId { get; }

        /// <summary>
        /// The email template an existing player confirms a changed email with.
        /// </summary>
        public BLBaseGUID PlayerEmailConfirmationExistingPlayerTemplateId { get; }
    }
}
