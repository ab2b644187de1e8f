/*
 * Exercises the avatar-pack and affiliate reports against a logged-in session. Each test gets its
 * server from UsersSession.Login, opens explorer nodes, and drives view models, actions or action
 * logic. It then checks both the rows the explorer shows and what the repository or a reload
 * returns. Tests whose view models need the UI thread run inside UiThread.Run. Dialogs.Answer must
 * be called before the command that asks a question: it supplies the answers in order and returns
 * the texts shown. A feature is added through FeatureManager before any node or pack that depends
 * on it is queried.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.AffiliateRevenueAdjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.Chargebacks;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.SummaryInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.PersonalInfo;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl;

using NodaTime;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Users
{
    public class AvatarsAndAffiliatesTests
    {
        /// <summary>
        /// Follows one pack through its life: it stays hidden until the avatars feature is on, then
        /// is created as a Draft with two avatars, viewed read-only, edited and finally published.
        /// </summary>
        [Fact]
        public void AvatarPacksAreShownOnlyWithTheFeatureAndCreatedEditedViewedAndPublished() => UiThread.Run(async () =>
        {
            var server = await UsersSession.Login();
            var explorer = new ServerExplorer();
            var players = UsersSession.Node(ServerExplorer.NAME, "Players");
            // The same explorer and node are asked again after the feature is added, so node
            // visibility is computed on every call from the server's current features.
            Assert.DoesNotContain(explorer.GetVisibleNodes(players.Children, server), node => node.Caption == "Avatar packs");
            FeatureManager.Instance.AddFeature(FeatureKeys.AVATARS, new BLFeatureConfigItem("AVATARS", null), server);
            var node = Assert.Single(explorer.GetVisibleNodes(players.Children, server), n => n.Caption == "Avatar packs");
            var context = new SessionContext(server);
            var repository = new AvatarsPackRepository(server);

            var create = AvatarsPackViewModel.CreatePack(repository, context);
            await create.Load();
            create.Name = "Summer";
            // A new folder named by a GUID ("N" gives it without hyphens) keeps the image files of
            // different runs apart.
            var folder = Path.Combine(Path.GetTempPath(), "avatars-" + Guid.NewGuid().ToString("N"));
            // UsersSession.Image writes a square image of the given side and format and returns
            // its path; the command takes an array of such paths.
            create.AddFromFilesCommand.Execute(new[] { UsersSession.Image(folder, "sun.png", 208, ImageFormat.Png), UsersSession.Image(folder, "moon.png", 208, ImageFormat.Png) });
            Assert.True(await ReportsSession.Save(create));

            await UsersSession.Open(server, node, explorer);
            // Single fails if no pack, or more than one, is named Summer.
            var summer = explorer.Rows.Cast<BLAvatarsPackListItem>().Single(pack => pack.Name == "Summer");
            Assert.Equal(AvatarsPackStatus.Draft, summer.Status);
            Assert.Equal(2, summer.AvatarsCount);

            // The second argument is the pack's system flag, as the other test passes
            // system.IsSystem there.
            var view = AvatarsPackViewModel.ViewPack(summer.Id, false, repository, context);
            await view.Load();
            Assert.True(view.IsReadOnly);
            // The avatars keep the order in which their files were added.
            Assert.Equal(new[] { "sun.png", "moon.png" }, view.Avatars.Select(avatar => avatar.Name));
            Assert.Equal("Draft", view.Status);

            // An avatar is deleted only once the question is answered with Delete.
            var edit = AvatarsPackViewModel.EditPack(summer.Id, false, repository, context);
            await edit.Load();
            // The last avatar is moon.png, so sun.png is the one expected to remain.
            edit.SelectedAvatars.Add(edit.Avatars.Last());
            // The two answers go to the two delete commands in turn: Cancel keeps the count at 2,
            // Delete then leaves only sun.png, and shown[1] holds the second question's text.
            var shown = Dialogs.Answer("Cancel", "Delete");
            edit.DeleteAvatarCommand.Execute(null);
            Assert.Equal(2, edit.Avatars.Count);
            edit.DeleteAvatarCommand.Execute(null);
            Assert.Equal("sun.png", Assert.Single(edit.Avatars).Name);
            Assert.Contains("Players will get their previous avatars.", shown[1]);
            edit.Name = "Summer 2027";
            edit.IsArchive = true;
            // An archive date one day before the publish date fails validation, while 30 days
            // after it passes; PlusDays is NodaTime date arithmetic.
            edit.ArchiveDate = edit.PublishDate.PlusDays(-1);
            Assert.False(edit.Validate());
            edit.ArchiveDate = edit.PublishDate.PlusDays(30);
            Assert.True(await ReportsSession.Save(edit));

            // With only system packs selected, the publish action reports Disabled.
            explorer.SetSelectedObjects(explorer.Rows.Where(row => ((BLAvatarsPackListItem)row).IsSystem).ToList());
            var publish = ActionManager.Instance.GetAction(typeof(PublishAvatarsPacksAction));
            Assert.Equal(ActionState.Disabled, publish.CheckActionState(new ActionArgs(explorer, false)));

            var pack = (await repository.Get(summer.Id)).Value;
            Assert.Equal("Summer 2027", pack.Name);
            // After the save, the remaining avatar has been given an id by the repository.
            Assert.NotNull(pack.Avatars.Single().Id);
            // The view model is given the system clock and the repository, and SinglePack is true
            // because exactly one pack is passed.
            var publishing = new PublishAvatarsPackViewModel(new[] { pack }, SystemClock.Instance, repository);
            Assert.True(publishing.SinglePack);
            Assert.True(await ReportsSession.Save(publishing));
            Assert.Equal(AvatarsPackStatus.Published, (await repository.Get(summer.Id)).Value.Status);
        });

        /// <summary>
        /// The seeded system pack opens from the default action, takes a correctly sized image,
        /// refuses an oversized one, and cannot lose avatars.
        /// </summary>
        [Fact]
        public void TheSystemPackIsViewedAndItsAvatarsEditedButNotDeleted() => UiThread.Run(async () =>
        {
            var server = await UsersSession.Login();
            FeatureManager.Instance.AddFeature(FeatureKeys.AVATARS, new BLFeatureConfigItem("AVATARS", null), server);
            var node = UsersSession.Node(ServerExplorer.NAME, "Players", "Avatar packs");
            var explorer = await UsersSession.Open(server, node);
            var system = explorer.Rows.Cast<BLAvatarsPackListItem>().Single(pack => pack.IsSystem);
            explorer.SetSelectedObjects(new[] { system });
            Assert.Equal(ActionState.Normal, node.DefaultAction.CheckActionState(new ActionArgs(explorer, false)));
            var context = new SessionContext(server);
            var repository = new AvatarsPackRepository(server);

            // As the edit action opens the pack's window; an image of the wrong size is refused.
            var edit = AvatarsPackViewModel.EditPack(system.Id, system.IsSystem, repository, context);
            await edit.Load();
            // The tuple compares name and status in one assertion.
            Assert.Equal(("System", "Published"), (edit.Name, edit.Status));
            var folder = Path.Combine(Path.GetTempPath(), "avatars-" + Guid.NewGuid().ToString("N"));
            // Only one OK is queued; Assert.Single on shown proves that one message appeared, for
            // the 416-pixel image, while the 208-pixel one was added.
            var shown = Dialogs.Answer("OK");
            edit.AddFromFilesCommand.Execute(new[] { UsersSession.Image(folder, "big.png", 416, ImageFormat.Png), UsersSession.Image(folder, "star.png", 208, ImageFormat.Png) });
            Assert.Contains("Image size must be 208x208.", Assert.Single(shown));
            // Single passes after the add, so the system pack had no avatars before star.png.
            edit.SelectedAvatars.Add(Assert.Single(edit.Avatars));
            // Even with an avatar selected, deletion is unavailable for the system pack.
            Assert.False(edit.DeleteAvatarCommand.CanExecute(null));
            Assert.True(await ReportsSession.Save(edit));

            var view = AvatarsPackViewModel.ViewPack(system.Id, system.IsSystem, repository, context);
            await view.Load();
            Assert.True(view.IsReadOnly);
            Assert.Equal("star.png", Assert.Single(view.Avatars).Name);
        });

        /// <summary>
        /// Adjustments and balance move together. Saving -5 turns the adjustments from 25 to 20 (25
        /// + -5) and the balance from -15 to -20 (-15 + -5).
        /// </summary>
        [Fact]
        public async Task AnAffiliatesRevenueAdjustmentIsRecordedForEnabledAffiliatesOnly()
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Affiliates", "Affiliates");
            var explorer = await UsersSession.Open(server, node);
            var rows = explorer.Rows.Cast<BLWebmasterSummaryInfo>().ToList();
            var partner1 = rows.Single(row => row.Webmaster.IdentifyName == "partner1");
            Assert.Equal((25m, -15m), (partner1.Adjustments.Value, partner1.Balance.Value));
            Assert.Equal("Paul Partner", partner1.FullName);

            var action = ActionManager.Instance.GetAction(typeof(ServerRevenueAdjustmentAction));
            explorer.SetSelectedObjects(new[] { rows.Single(row => row.Webmaster.IdentifyName == "partner2") });
            // The action is Disabled for partner2 and Normal for partner1, so it is enabled for
            // the selected affiliate only.
            Assert.Equal(ActionState.Disabled, action.CheckActionState(new ActionArgs(explorer, false)));
            explorer.SetSelectedObjects(new[] { partner1 });
            Assert.Equal(ActionState.Normal, action.CheckActionState(new ActionArgs(explorer, false)));

            var logic = new AffiliateRevenueAdjustmentActionLogic(partner1.Webmaster, partner1.Adjustments, server);
            Assert.True(await logic.Save(-5m, "Correction"));
            // LoadReport builds new row objects, so partner1 is looked up again; the old object
            // still holds 25 and -15.
            await explorer.LoadReport();
            partner1 = explorer.Rows.Cast<BLWebmasterSummaryInfo>().Single(row => row.Webmaster.IdentifyName == "partner1");
            Assert.Equal((20m, -20m), (partner1.Adjustments.Value, partner1.Balance.Value));

            // The affiliate explorer lists only its affiliate's adjustments.
            var affiliate = UsersSession.Explorer<AffiliateExplorer>("webmaster-1");
            await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Revenue adjustments"), affiliate);
            Assert.Equal(new[] { "Bonus", "Correction" }, affiliate.Rows.Cast<BLAccAffAdjustment>().Select(row => row.Comment).OrderBy(c => c));
            var other = await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Revenue adjustments"), UsersSession.Explorer<AffiliateExplorer>("webmaster-2"));
            // The second affiliate's explorer shows none of the first one's adjustments.
            Assert.Empty(other.Rows);
        }

        /// <summary>
        /// Checks the one chargeback of webmaster-1: amount, short id, account and player.
        /// DefaultExplorer names the PlayerInfo property, which makes the row open its player. The
        /// second affiliate sees no rows.
        /// </summary>
        [Fact]
        public async Task AnAffiliatesChargebacksLinkToTheirPlayers()
        {
            var server = await UsersSession.Login();
            var explorer = await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Chargebacks"), UsersSession.Explorer<AffiliateExplorer>("webmaster-1"));
            var chargeback = (BLAccAffiliateChargeback)Assert.Single(explorer.Rows);
            Assert.Equal(40m, chargeback.ChargebackAmount.Value);
            Assert.Equal("1001", chargeback.ShortId.ToString());
            Assert.Equal("partner1", chargeback.WebmasterAccount.ToString());
            Assert.Equal("player-1", chargeback.PlayerInfo.Id.Value);
            Assert.Equal(nameof(BLAccAffiliateChargeback.PlayerInfo), chargeback.DefaultExplorer);

            var other = await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Chargebacks"), UsersSession.Explorer<AffiliateExplorer>("webmaster-2"));
            Assert.Empty(other.Rows);
        }

        /// <summary>
        /// The campaign and personal data are edited and saved through the save action and checked
        /// after a reload. A card built from the data shows only the allowed fields. Data without a
        /// webmaster still converts. A new affiliate is then validated, registered and found with
        /// its campaign.
        /// </summary>
        [Fact]
        public async Task AffiliatesPersonalDataAndCampaignsAreSavedFromTheirCardsAndNewAffiliatesRegistered()
        {
            var server = await UsersSession.Login();
            var affiliate = await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Campaigns"), UsersSession.Explorer<AffiliateExplorer>("webmaster-1"));
            var campaign = (BLCampaign)Assert.Single(affiliate.Rows);
            // A name of only spaces gives the empty-name resource message, so the check ignores
            // whitespace.
            campaign.Name = "  ";
            Assert.Equal(new[] { Com.Torsatra.ServiceManager.Reports.Properties.Resources.W_NEW_CAMPAIGN_NAME_NULL }, campaign.Verify());
            campaign.Name = "Summer promo";
            Assert.True(await ActionManager.Instance.SaveAction.DoSave(campaign));

            // The personal data shows the renamed campaign, and its save keeps the new name.
            await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Personal data"), affiliate);
            var personal = (BLWebmasterPersonal)Assert.Single(affiliate.Rows);
            Assert.Equal("partner1", personal.LoginReadonly);
            Assert.Equal("Summer promo", personal.RefCampaign);
            Assert.Equal("en", personal.Language.Selected.ToString());
            // Its card (the model CardViewModel.SetObject makes) shows the row's list: the login read-only, no password.
            var card = new ObjectLayoutEditorsModel(personal);
            var fields = card.GetPropertyWrappers();
            Assert.Equal(nameof(BLWebmasterPersonal.LoginReadonly), fields[0].Name);
            Assert.True(card.IsReadOnlyProperty(fields[0]));
            Assert.DoesNotContain(fields, field => field.Name == nameof(BLWebmasterPersonal.Password) || field.Name == nameof(BLWebmasterPersonal.Login));
            personal.Email = " ";
            Assert.Equal(new[] { "Email can't be empty." }, personal.Verify());
            personal.Email = "paul@partner1.example";
            personal.City = "York";
            Assert.Empty(personal.Verify());
            Assert.True(await ActionManager.Instance.SaveAction.DoSave(personal));
            await affiliate.LoadReport();
            Assert.Equal("York", ((BLWebmasterPersonal)Assert.Single(affiliate.Rows)).City);
            // Personal data loaded without its webmaster (nor its campaign's) has an empty caption and still converts for a save.
            var transport = personal.CreateTransport();
            transport.webmaster = null;
            transport.refCampaign.webMaster = null;
            var withoutWebmaster = new BLWebmasterPersonal(transport, server);
            Assert.Equal(string.Empty, withoutWebmaster.GetCaption());
            Assert.Null(withoutWebmaster.CreateTransport().webmaster);
            // Saving the personal data did not overwrite the campaign's new name.
            await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Campaigns"), affiliate);
            Assert.Equal("Summer promo", ((BLCampaign)Assert.Single(affiliate.Rows)).Name);

            // partner2 has no campaign, which its card neither shows nor asks for.
            var other = await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Personal data"), UsersSession.Explorer<AffiliateExplorer>("webmaster-2"));
            var personal2 = (BLWebmasterPersonal)Assert.Single(other.Rows);
            personal2.City = "Berlin";
            Assert.Empty(personal2.Verify());
            Assert.True(await ActionManager.Instance.SaveAction.DoSave(personal2));
            await other.LoadReport();
            Assert.Equal("Berlin", ((BLWebmasterPersonal)Assert.Single(other.Rows)).City);

            var newcomer = new BLNewWebmasterPersonal(server);
            // Verify returns its problems in no asserted order, so they are sorted before the
            // comparison.
            Assert.Equal(new[] { "Campaign name can't be empty.", "Email can't be empty.", "Login name can't be empty.", "Password can't be empty." }, newcomer.Verify().OrderBy(p => p));
            newcomer.Login = "partner3";
            newcomer.Password = "pw";
            newcomer.Email = "p3@example.com";
            // A campaign name with accented letters is refused by a message starting "Campaign
            // name may hold only".
            newcomer.RefCampaign = "Ünïcode";
            Assert.Contains(newcomer.Verify(), problem => problem.StartsWith("Campaign name may hold only"));
            newcomer.RefCampaign = "Launch";
            Assert.True(await CreateAffiliateAction.Register(newcomer));

            var summaries = await UsersSession.Open(server, UsersSession.Node(ServerExplorer.NAME, "Affiliates", "Affiliates"));
            var registered = summaries.Rows.Cast<BLWebmasterSummaryInfo>().Single(row => row.Webmaster.IdentifyName == "partner3");
            // The new affiliate's webmaster GUID serves as the id of its affiliate explorer.
            var campaigns = await UsersSession.Open(server, UsersSession.Node(AffiliateExplorer.NAME, "Campaigns"), UsersSession.Explorer<AffiliateExplorer>(registered.Webmaster.Guid.Value));
            Assert.Equal("Launch", ((BLCampaign)Assert.Single(campaigns.Rows)).Name);
        }
    }
}
