/*
 * Groups what the promotional code editor needs: the repository, the players filter navigation
 * service, and the list row type used when saving. SavePromoCode adds listItemType so the editor
 * does not need it, and GetUserCampaigns passes straight through to the repository.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// What the promotional code editor calls: saving the code (its list rows come back as
    /// listItemType), the referrer's campaigns, and the players filters.
    /// </summary>
    internal class PromoCodeService
    {
        /// <summary>
        /// Set by the caller and passed on every save, so the rows returned by the server match the
        /// list that opened the editor.
        /// </summary>
        private readonly Type listItemType;

        public PromoCodeService(PromoCodeRepository promoCodeRepository, AccessRuleNavigationService playersFilterNavigationService, Type listItemType)
        {
            PromoCodeRepository = promoCodeRepository;
            PlayersFilterNavigationService = playersFilterNavigationService;
            this.listItemType = listItemType;
        }

        public PromoCodeRepository PromoCodeRepository { get; }

        public AccessRuleNavigationService PlayersFilterNavigationService { get; }

        public Task<AsyncCallEventArgs> SavePromoCode(BLPromoCode promoCode)
        {
            // The raw args come back, so the caller checks IsLoaded and the logic errors itself.
            return PromoCodeRepository.SavePromoCode(promoCode, listItemType);
        }

        public Task<IReadOnlyDictionary<BLBaseGUID, string>> GetUserCampaigns(BLBaseGUID userType, BLBaseGUID userId)
        {
            // A campaign load failure is thrown by the repository and reaches the caller
            // unchanged.
            return PromoCodeRepository.GetUserCampaigns(userType, userId);
        }
    }
}
