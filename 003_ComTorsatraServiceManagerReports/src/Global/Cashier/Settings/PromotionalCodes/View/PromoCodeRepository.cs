/*
 * The server calls behind the promotional code editor and its alias dialogs, sharing the base
 * repository's server. The results come in several shapes: CallResult with Empty on failure, the
 * raw AsyncCallEventArgs for the save and the alias changes, a CSharpFunctionalExtensions Result
 * for the export, and an exception when the campaigns fail to load. Callers have to handle each
 * shape in its own way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// The server calls of the promotional code editor and of its aliases.
    /// </summary>
    internal class PromoCodeRepository : BaseRepository
    {
        public PromoCodeRepository(IServer server) : base(server)
        {
        }

        /// <summary>
        /// Lets callers reach the base class's server.
        /// </summary>
        public IServer Server => server;

        /// <summary>
        /// The code with the given id; empty when the server refuses.
        /// </summary>
        public async Task<CallResult<BLPromoCode>> GetPromoCode(BLBaseGUID promoCodeId)
        {
            // Takes the first returned object, so a loaded result has to hold at least one
            // TPromoCode; PromoCodeTransportConverter builds the business object from it.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_PROMO_CODE, server, new object[] { TLConverter.PrepareGuid(promoCodeId) });
            return result.IsLoaded
                ? new CallResult<BLPromoCode>(PromoCodeTransportConverter.Create(result.Objects.Cast<TPromoCode>().First(), server))
                : CallResult<BLPromoCode>.Empty;
        }

        /// <summary>
        /// Saves the code; the changed objects are the code's list rows.
        /// </summary>
        public Task<AsyncCallEventArgs> SavePromoCode(BLPromoCode promoCode, System.Type listItemType)
        {
            // The args are returned as they are, so the caller reads IsLoaded, the list rows typed
            // as listItemType, and the logic errors.
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_PROMO_CODE, server,
                new object[] { PromoCodeTransportConverter.ConvertToTransport(promoCode) }, listItemType);
        }

        /// <summary>
        /// The campaigns of an affiliate, by id.
        /// </summary>
        public async Task<IReadOnlyDictionary<BLBaseGUID, string>> GetUserCampaigns(BLBaseGUID userType, BLBaseGUID userId)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_USER_CAMPAIGNS, server,
                new object[] { TLConverter.PrepareGuid(userType), TLConverter.PrepareGuid(userId) });
            if (!result.IsLoaded)
            {
                // Unlike the other calls, a failed load throws instead of returning an empty
                // result.
                throw new TorsatraException("The campaigns are not loaded");
            }

            // Keyed by the item's guid; ToDictionary throws if two items share a guid.
            return result.Objects.Cast<TEntityItem>().ToDictionary(item => new BLBaseGUID(item.guid), item => item.name);
        }

        public async Task<Result<BLAliasesExport>> ExportAliases(BLBaseGUID promoCodeId, bool exportActive, bool exportUsed)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.EXPORT_PROMO_CODE_ALIASES, server,
                new object[] { TLConverter.PrepareGuid(promoCodeId), exportActive, exportUsed });
            // The export's content is the first returned string; a failure carries a fixed
            // message.
            return result.IsLoaded
                ? Result.Success(new BLAliasesExport(result.Objects.Cast<string>().First()))
                : Result.Failure<BLAliasesExport>("The aliases are not exported");
        }

        public async Task<CallResult<IReadOnlyList<BLPromoCodeAlias>>> GetAliases(BLBaseGUID promoCodeId)
        {
            // The single converted guid is passed directly, not inside an object array.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_PROMO_CODE_ALIASES, server, TLConverter.PrepareGuid(promoCodeId), typeof(BLPromoCodeAlias));
            return result.IsLoaded
                ? new CallResult<IReadOnlyList<BLPromoCodeAlias>>(result.Objects.Cast<BLPromoCodeAlias>().ToList())
                : CallResult<IReadOnlyList<BLPromoCodeAlias>>.Empty;
        }

        public Task<AsyncCallEventArgs> AddAliases(BLBaseGUID promoCodeId, int count)
        {
            // The count is sent unchecked; AddAliasesViewModel checks that it is positive before
            // calling.
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.ADD_PROMO_CODE_ALIASES, server,
                new object[] { TLConverter.PrepareGuid(promoCodeId), count }, typeof(BLPromoCodeAlias));
        }

        /// <summary>
        /// Deletes the aliases; the objects returned are the code's aliases left.
        /// </summary>
        public Task<AsyncCallEventArgs> DeleteAliases(BLBaseGUID promoCodeId, IReadOnlyList<BLBaseGUID> aliasIds)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.DELETE_PROMO_CODE_ALIASES, server,
                new object[] { TLConverter.PrepareGuid(promoCodeId), TLConverter.PrepareGUIDArray(aliasIds.ToList()) }, typeof(BLPromoCodeAlias));
        }
    }
}
