/*
 * Builds the promotional code editor and shows it. Call wraps CreateViewModel and reports any
 * exception through MessageHelper. CreateViewModel gets the code, either a new Active one with the
 * referrer or one loaded by id, and gathers session data, dictionaries, feature flags and player
 * filter rules into a PromotionalCodeBean. It then wires the bean into a PromoCodeViewModel with a
 * shared messenger and a PromoCodeService that carries listItemType, and runs Load and OnLoad. The
 * view model comes back before any window exists, so it can be used without one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes
{
    /// <summary>
    /// Opens the promotional code editor: a new code (referring the given user, if any) or the
    /// code with the given id, for edit or view. The saved code's list row comes back as
    /// listItemType.
    /// </summary>
    internal class PromotionalCodeActionLogic
    {
        /// <summary>
        /// The dictionary ids used to look up dictionaries for the bean in CreateViewModel.
        /// </summary>
        public const string PERIOD_UNIT_TYPES_DICTIONARY = "DYID_PERIOD_UNIT_TYPE";

        public const string PROMO_CODE_STATUSES_DICTIONARY = "DYID_TRANSACTION_PROMO_CODE_STATUS";

        public const string PAYMENT_SYSTEMS_DICTIONARY = "DYID_PAYMENT_SYSTEM";

        /// <summary>
        /// Used only when a new code is created; an existing code keeps the referrer it was loaded
        /// with.
        /// </summary>
        private readonly BLUser referrer;

        private readonly IServer server;

        /// <summary>
        /// Passed to PromoCodeService, so that saving returns list rows of this type.
        /// </summary>
        private readonly Type listItemType;

        public PromotionalCodeActionLogic(BLUser referrer, IServer server, Type listItemType)
        {
            this.referrer = referrer;
            this.server = server;
            this.listItemType = listItemType;
        }

        /// <summary>
        /// Creates a code when promoCodeId is null, otherwise opens it (for view unless operationType says Edit).
        /// </summary>
        public async Task Call(BLBaseGUID promoCodeId, OperationType? operationType)
        {
            // Call is awaited from async void actions, so every exception, whether from loading or
            // from building the window, is caught here and reported, never thrown further.
            try
            {
                var viewModel = await CreateViewModel(promoCodeId, operationType);
                // A null view model means the code did not load; no window is shown and no message
                // is given here.
                if (viewModel != null)
                {
                    new PromoCodeWindow(viewModel).Show();
                }
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        /// <summary>
        /// The editor's view model loaded with the code, before any window shows it; null when the
        /// code is not loaded.
        /// </summary>
        internal async Task<PromoCodeViewModel> CreateViewModel(BLBaseGUID promoCodeId, OperationType? operationType)
        {
            // Constants, languages, options and face configuration all come from the per-server
            // session cache.
            var sessionData = SessionDataCache.Instance[server];
            var constants = sessionData.Constants;
            var dictionaries = AllDictionaries.Instance.GetDictionaries(server);
            var repository = new PromoCodeRepository(server);
            BLPromoCode promoCode;
            if (promoCodeId == null)
            {
                // A new code starts Active, with the referrer from the constructor, which may be
                // null.
                promoCode = new BLPromoCode { Referrer = referrer, Status = constants.TransactionPromoCodeStatus.Active };
            }
            else
            {
                var result = await repository.GetPromoCode(promoCodeId);
                if (!result.IsLoaded)
                {
                    // Stops before the filter rules are loaded and before anything is built.
                    return null;
                }

                promoCode = result.Value;
            }

            // The same areas array goes to the rule load and to the navigation service below.
            var playersFilterAreas = new[] { constants.UserAccessAreas.PromoCodePlayersFilter };
            var playersFilters = await new AccessRuleRepository(server).LoadRules(constants.UserTypes.Player, playersFilterAreas);
            // A null id always gives Create. Otherwise the given operation is used, and View when
            // it is null; for example, an id with null gives View, and an id with Edit gives Edit.
            var operation = promoCodeId == null ? OperationType.Create : operationType ?? OperationType.View;
            var bean = new PromotionalCodeBean
            {
                OperationType = operation,
                PromoCode = promoCode,
                Languages = sessionData.Languages,
                DefaultLanguageCode = sessionData.Options.DefaultLanguageCode,
                ReferringEnabled = true,
                NewUserPromoUsageEnabled = true,
                DepositsFeatureEnabled = new FeaturesService(server).HasFeature(FeatureKeys.DEPOSITS),
                PeriodUnitTypeNames = dictionaries.GetDictionary(PERIOD_UNIT_TYPES_DICTIONARY),
                WebDocPageUrl = new SessionContext(server).WebDocPageUrl,
                TransactionPromoCodeType = constants.TransactionPromoCodeType,
                TransactionPromoCodeStatus = constants.TransactionPromoCodeStatus,
                TransactionPromoCodeStatusesDictionary = dictionaries.GetDictionary(PROMO_CODE_STATUSES_DICTIONARY),
                UserTypes = constants.UserTypes,
                CurrenciesBean = new CurrenciesBean { OperationType = operation },
                PaymentSystems = dictionaries.GetDictionary(PAYMENT_SYSTEMS_DICTIONARY),
                FacesByDomains = sessionData.FaceConfig.GroupedFacesCollection,
                PlayerFilterItems = playersFilters.IsLoaded ? playersFilters.Objects : new BLAccessRuleItem[0],
                BonusSettingsBean = new BonusSettingsBean { BonusSettings = promoCode.BonusesSettings.ToList(), BonusSettingsData = new BonusSettingsData(server) }
            };

            // One messenger is shared by the find-user view model and the editor view model, so
            // their messages reach each other.
            var messenger = new Messenger();
            var navigationService = new PlayerAccessRuleNavigationService(server, playersFilterAreas, null);
            var service = new PromoCodeService(repository, navigationService, listItemType);
            var viewModel = new PromoCodeViewModel(bean, new FindUserViewModel(new FindUserService(server), messenger), service, messenger, new BonusService(server));
            // Load runs before OnLoad, after the bean and the services are in place; neither is
            // awaited here.
            viewModel.Load();
            viewModel.OnLoad();
            return viewModel;
        }
    }
}
