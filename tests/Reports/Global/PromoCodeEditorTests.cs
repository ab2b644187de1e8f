/*
 * Exercises the promotional code editor's jobs against a GameServer channel registered under its
 * own address. Codes are saved and read back through PromoCodeRepository and PromoCodeService, and
 * aliases are exported, added and deleted. The alias view models publish messages on a shared
 * Messenger, which AliasCounters listens to. The limit view models are checked for validation and
 * change tracking. The static constructor has to run before any Login, so that
 * ReportsSession.LoginAt finds a channel at Url.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Stubs.Server;

using DevExpress.Mvvm;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Global
{
    /// <summary>
    /// The promotional code editor against a server stand-in of its own, so
    /// the codes it saves stay out of the other Global tests' lists.
    /// </summary>
    public class PromoCodeEditorTests
    {
        /// <summary>
        /// Every Login in this class goes to this address, so all three tests share one GameServer
        /// and whatever it stores.
        /// </summary>
        private const string Url = "http://promo-codes.test/";

        /// <summary>
        /// Runs once, before the first test of the class touches a static member, so the channel
        /// already exists when Login first connects.
        /// </summary>
        static PromoCodeEditorTests()
        {
            GlobalSession.Node(ServerExplorer.NAME, "Cashier");
            ServerManager.Instance.SetChannel(Url, new GameServer());
        }

        /// <summary>
        /// The default user is admin. The first test passes usersadmin because the saved row is
        /// expected to carry that login as its creator.
        /// </summary>
        private static Task<ServerConnect> Login(string login = "admin") => ReportsSession.LoginAt(Url, login);

        // PromoCodeViewModel holds WPF media colours, which Mono cannot load: the editor's jobs are
        // run here from the action registration through the repository and the stand-in, and the
        // alias windows' view models in full.
        [Fact]
        public async Task ACodeReferringAnAffiliateIsSavedAsHisListRowAndReadBackWithHisCampaignAndLimits()
        {
            var server = await Login("usersadmin");
            // These three lookups check how the editor is reached: a row action on the affiliate
            // summary, the default action of an affiliate's code list, and a tree action on the
            // cashier's list.
            Assert.Contains(typeof(CreatePromotionalCodeForAffiliateAction), Users.UsersSession.Node(AffiliateExplorer.NAME, "Summary").RowActionTypes);
            Assert.Equal(typeof(OpenAffiliatePromotionalCodeAction), GlobalSession.Node(AffiliateExplorer.NAME, "Promotional codes").DefaultActionType);
            Assert.Contains(typeof(CreatePromotionalCodeAction), GlobalSession.Node(ServerExplorer.NAME, "Cashier", "Promotional codes").TreeActionTypes);

            // Single throws unless the search for "partner" finds exactly one user. That user's
            // login is later expected to read partner1.
            var referrer = (await new FindUserService(server).FindUsers("partner")).Single().User;
            var constants = SessionDataCache.Instance[server].Constants;
            var repository = new PromoCodeRepository(server);
            // The campaigns come back keyed by id. Keys.Single below needs exactly one, and the id
            // read back later is campaign-1.
            var campaigns = await new PromoCodeService(repository, null, typeof(BLPromoCodeListItemForAffiliate)).GetUserCampaigns(referrer.UserType, referrer.Guid);
            // The campaigns are an affiliate's: asked as a player's, the id has none.
            Assert.Empty(await repository.GetUserCampaigns(constants.UserTypes.Player, referrer.Guid));
            var promoCode = new BLPromoCode
            {
                Name = "SPRING",
                Referrer = referrer,
                ReferrerCampaignId = campaigns.Keys.Single(),
                UsageTypes = { constants.TransactionPromoCodeType.NewUser },
                Status = constants.TransactionPromoCodeStatus.Active,
                TileColorArgb = unchecked((int)0xFF336699)
            };
            // Sets a total of 10 uses and 2 uses per 1 period unit. The per-user limit is left
            // unset and is expected to read back as null.
            promoCode.Limits.MaxUsageNumber = 10;
            promoCode.Limits.SetMaxUsagePerPeriod(new BLUsagePerPeriod { Count = 2, Length = 1, PeriodUnitType = new BLBaseGUID("period-unit-day") });
            // The service is given BLPromoCodeListItemForAffiliate as its row type, which is why
            // the single changed object is expected to be of that type.
            var saved = await new PromoCodeService(repository, null, typeof(BLPromoCodeListItemForAffiliate)).SavePromoCode(promoCode);
            var row = Assert.IsType<BLPromoCodeListItemForAffiliate>(Assert.Single(saved.ChangedObjects));
            Assert.True(row.Active);
            Assert.Equal(("partner1", "usersadmin"), (row.AffiliateLogin, row.CreatorLogin));

            var loaded = (await repository.GetPromoCode(row.Guid)).Value;
            Assert.Equal(new BLBaseGUID("campaign-1"), loaded.ReferrerCampaignId);
            Assert.Equal(referrer.Guid, loaded.Referrer.Guid);
            Assert.Equal(10, loaded.Limits.MaxUsageNumber);
            Assert.Null(loaded.Limits.MaxUsageNumberPerUser);
            // The stored per-period limit must equal the one set above, so its count, length and
            // unit all round-trip through the server.
            Assert.Equal(promoCode.Limits.MaxUsagePerPeriod, loaded.Limits.MaxUsagePerPeriod);
            Assert.Equal(promoCode.TileColorArgb, loaded.TileColorArgb);
            // The stored usage type is a GUID. The converter, built from the server's constants,
            // maps it back to the PromoUsageType enum.
            Assert.Equal(PromoUsageType.NewUser, new PromoUsageTypeEnumConverter(constants.TransactionPromoCodeType).CreateEnum(Assert.Single(loaded.UsageTypes)));

            // With the Guid cleared, the same object is saved as a new code named SPRING. The
            // server refuses it with one logic error, and the result is not loaded.
            promoCode.Guid = null;
            var again = await repository.SavePromoCode(promoCode, typeof(BLPromoCodeListItem));
            Assert.False(again.IsLoaded);
            Assert.Equal("PROMO_CODE_NAME_IS_USED", Assert.Single(again.LogicErrors).ToString());
        }

        [Fact]
        public async Task AnAliasCodeExportsAddsAndDeletesAliasesAndTheCountersFollow()
        {
            var server = await Login();
            var repository = new PromoCodeRepository(server);
            var constants = SessionDataCache.Instance[server].Constants;
            // With UseViaAlias, 3 active aliases and the prefix SUM, the server makes SUM1, SUM2
            // and SUM3.
            var promoCode = new BLPromoCode { Name = "SUMMER", UseViaAlias = true, ActiveAliases = 3, AliasPrefix = "SUM", Status = constants.TransactionPromoCodeStatus.Active };
            var row = (BLPromoCodeListItem)(await repository.SavePromoCode(promoCode, typeof(BLPromoCodeListItem))).ChangedObjects.Single();
            // The code is read back from the server, and that copy, not the local object, is
            // handed to the alias view models.
            promoCode = (await repository.GetPromoCode(row.Guid)).Value;
            // The export's first line is the header Alias, followed by one alias per line: 1 + 3 =
            // 4 lines.
            Assert.Equal(new[] { "Alias", "SUM1", "SUM2", "SUM3" }, (await repository.ExportAliases(row.Guid, true, true)).Value.Data.Split('\n'));

            // AliasCounters and both view models must share this one Messenger, or the added and
            // deleted messages never reach the counters.
            var messenger = new Messenger();
            var counters = new AliasCounters(messenger);
            // A count of 0 fails validation. After raising it to 2, Save succeeds and the added
            // message reports 2.
            var add = new AddAliasesViewModel(promoCode, repository, messenger) { Count = 0 };
            Assert.False(add.Validate());
            add.Count = 2;
            Assert.True(await ReportsSession.Save(add));
            Assert.Equal(2, counters.Added);
            var aliases = new ViewAliasesViewModel(promoCode, repository, true, messenger);
            await aliases.Load();
            // The 3 original aliases plus the 2 just added make 5.
            Assert.Equal(5, aliases.Aliases.Count);
            aliases.SelectedAliases.Add(aliases.Aliases[0]);
            // Deleting one selected alias of 5 leaves 4, which the deleted message reports through
            // RemainingAliases.
            await aliases.Delete();
            Assert.Equal(4, counters.Remaining);
            // With the first flag false, the export holds only the header line, whereas with it
            // true the same code listed every alias.
            Assert.Equal(new[] { "Alias" }, (await repository.ExportAliases(row.Guid, false, true)).Value.Data.Split('\n'));
        }

        [Fact]
        public void ThePerPlayerLimitStaysUnderTheTotalAndLimitsCountAsChangedOnlyWhenTheirStoredValueDiffers()
        {
            var messenger = new Messenger();
            // The total allows 5 uses, so a per-player limit of 6 fails Validate. Raising the
            // total to 6 clears the error without a new Validate call, so the per-player model
            // follows the total and may equal it.
            var total = new MaxUsagesNumberLimitViewModel(OperationType.Edit, messenger) { IsChecked = true, Value = 5 };
            var perPlayer = new MaxUsagesNumberPerPlayerLimitViewModel(total, messenger) { IsChecked = true, Value = 6 };
            Assert.False(perPlayer.Validate());
            total.Value = 6;
            Assert.False(perPlayer.HasErrors);

            // Stored value 6 with the box ticked and value 6 counts as unchanged. Unticking while
            // 6 is stored counts as changed, so an unticked limit is not compared as the value 6.
            perPlayer.SetOldValue(6);
            Assert.False(perPlayer.IsChanged);
            perPlayer.IsChecked = false;
            perPlayer.SetOldValue(6);
            Assert.True(perPlayer.IsChanged);

            // The period model is built with no period units. A null value round-trips, and a null
            // stored value with a null current value is unchanged.
            var period = new MaxUsagePerPeriodLimitViewModel(new System.Collections.Generic.Dictionary<BLBaseGUID, string>());
            period.SetValue(null);
            Assert.Null(period.GetValue());
            period.SetOldValue(null);
            Assert.False(period.IsChanged);
            // A converter over a type table built from null throws ArgumentOutOfRangeException for
            // a GUID it cannot map.
            Assert.Throws<ArgumentOutOfRangeException>(() => new PromoUsageTypeEnumConverter(new Com.Torsatra.ServiceManager.Reports.Common.ServerConstants.BLTransactionPromoCodeType(null)).CreateEnum(new BLBaseGUID("x")));
        }

        /// <summary>
        /// Keeps only the latest value from each message type. The subscriptions are made with this
        /// object as recipient and stay for the Messenger's life.
        /// </summary>
        private class AliasCounters
        {
            public AliasCounters(IMessenger messenger)
            {
                messenger.Register<AliasesAddedMessage>(this, message => Added = message.Count);
                messenger.Register<AliasesDeletedMessage>(this, message => Remaining = message.RemainingAliases.Count);
            }

            public int Added { get; private set; }

            public int Remaining { get; private set; }
        }
    }
}
