/*
 * Tests the Player awards area: the medal list and its filters, creating, editing, switching and
 * deleting medals, medal images, and the awarded players list with its links. GlobalSession,
 * shared with the other Global test classes, sets up the server channel and the area registration
 * once, on first use. The medal logic subclasses expose the base logic's bean, so tests can fill
 * it as the form would and save it through the OnSaveCompleted callback, which Save turns into a
 * task. Tests that show dialogs or forms run inside UiThread.Run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.Tests.AutoUpdater;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Global
{
    /// <summary>
    /// The Global area's registration, done once, and a login to a server stand-in of its own.
    /// </summary>
    internal static class GlobalSession
    {
        /// <summary>
        /// The address under which the shared Global server is registered and logged in to.
        /// </summary>
        public const string Url = "http://global.test/";

        /// <summary>
        /// Runs once, before the first member is used. That sets the channel and registers the
        /// Global area before any login or node lookup from any test class.
        /// </summary>
        static GlobalSession()
        {
            ServerManager.Instance.SetChannel(Url, new GameServer());
            GlobalRegistrator.Register();
        }

        /// <summary>
        /// Every call logs in again to the same shared server.
        /// </summary>
        public static Task<ServerConnect> Login() => ReportsSession.LoginAt(Url);

        public static BLReportNode Node(string explorer, params string[] path) => ReportsSession.Node(explorer, path);

        /// <summary>
        /// The optional explorer is passed straight on to ReportsSession.Open.
        /// </summary>
        public static Task<BLControllerBase> Open(IServer server, BLReportNode node, BLControllerBase explorer = null) => ReportsSession.Open(server, node, explorer);

        /// <summary>
        /// Waits for the explorer's next report load; fails when none comes within ten seconds.
        /// </summary>
        public static async Task NextReload(BLControllerBase explorer)
        {
            var reloaded = new TaskCompletionSource<bool>();
            EventHandler handler = null;
            // The handler removes itself on the first ReportChanged, so later reloads do not touch
            // a task that has already completed.
            handler = (sender, e) =>
            {
                explorer.ReportChanged -= handler;
                reloaded.TrySetResult(true);
            };
            explorer.ReportChanged += handler;
            // WhenAny returns whichever task finishes first. Assert.Same fails unless that is the
            // reload, which also means callers must start waiting before the action that reloads.
            // On a timeout the handler stays attached.
            Assert.Same(reloaded.Task, await Task.WhenAny(reloaded.Task, Task.Delay(10000)));
        }
    }

    /// <summary>
    /// The create logic without its form: the test fills the bean as the form does.
    /// </summary>
    internal class TestCreateMedalLogic : CreateMedalActionLogic
    {
        public TestCreateMedalLogic(IServer server) : base(server)
        {
            // InitBean sets up the bean that the form would otherwise drive.
            InitBean();
        }

        public MedalBean Bean => bean;
    }

    /// <summary>
    /// The edit logic with the medal its form loaded.
    /// </summary>
    internal class TestEditMedalLogic : EditMedalActionLogic
    {
        public TestEditMedalLogic(BLMedal loaded, IServer server) : base(loaded.Guid, server)
        {
            InitBean();
            // The medal passed in is set after InitBean, in place of the one the form's load would
            // provide.
            medal = loaded;
        }

        public MedalBean Bean => bean;
    }

    public class PlayerAwardsTests
    {
        /// <summary>
        /// OnSaveCompleted is assigned, not added, so each call replaces any earlier callback on
        /// the bean. The task completes with the save's success flag.
        /// </summary>
        private static Task<bool> Save(MedalBean bean)
        {
            var saved = new TaskCompletionSource<bool>();
            bean.OnSaveCompleted = ok => saved.TrySetResult(ok);
            bean.Save();
            return saved.Task;
        }

        private static BLMedalListItem Medal(BLControllerBase explorer, string name)
        {
            return explorer.Rows.Cast<BLMedalListItem>().Single(row => row.Name == name);
        }

        [Fact]
        public async Task MedalListIsRegisteredWithItsActionsAndFiltersByStatusTypeAndWeight()
        {
            var server = await GlobalSession.Login();
            var node = GlobalSession.Node(ServerExplorer.NAME, "Player awards", "Medals");
            Assert.IsType<EditMedalAction>(node.DefaultAction);
            Assert.IsType<CreateMedalAction>(Assert.Single(node.TreeActions));
            // Delete is offered among the row actions.
            Assert.Contains(node.RowActions, action => action is DeleteMedalAction);

            var explorer = await GlobalSession.Open(server, node);
            var medal = Medal(explorer, "First win");
            Assert.Equal("Medal", medal.MedalType.Value);
            Assert.Equal("Active", medal.Status);
            // Issued counts the medal's awards and links to them.
            Assert.Equal(2, medal.AwardCountLink.Value);
            // The new medal later shows 0 with no link, so the link is shown only when there are
            // awards.
            Assert.True(medal.AwardCountLink.Showlink);

            var filter = (BLMedalFilter)explorer.CurrentFilter;
            // Status.Selected has three states: false keeps only inactive medals, and null, set
            // below, clears the status filter.
            filter.Status.Selected = false;
            await explorer.LoadReport();
            Assert.DoesNotContain(explorer.Rows, row => ((BLMedalListItem)row).Name == "First win");
            filter.Status.Selected = null;
            // The Icon type comes from the session's cached constants for this server.
            filter.Types.Select(new object[] { SessionDataCache.Instance[server].Constants.MedalTypes.Icon });
            await explorer.LoadReport();
            Assert.DoesNotContain(explorer.Rows, row => ((BLMedalListItem)row).Name == "First win");
            // An empty selection clears the type filter.
            filter.Types.Select(new object[0]);
            // The weight range includes its bounds: From and To both 1000 still list First win,
            // whose weight is therefore 1000, while From 1001 drops it.
            filter.WeightRange.From = 1000;
            filter.WeightRange.To = 1000;
            await explorer.LoadReport();
            Assert.Contains(explorer.Rows, row => ((BLMedalListItem)row).Name == "First win");
            filter.WeightRange.From = 1001;
            // GetTransport builds the filter sent to the server; the lower bound travels as
            // weight.from.
            Assert.Equal(1001, ((TMedalsListFilter)filter.GetTransport()).weight.from);
            await explorer.LoadReport();
            Assert.DoesNotContain(explorer.Rows, row => ((BLMedalListItem)row).Name == "First win");
        }

        [Fact]
        public async Task CreatedMedalKeepsTheNamedLanguagesAndIsEditedAfterward()
        {
            var server = await GlobalSession.Login();
            var name = "Medal " + Guid.NewGuid().ToString("N");
            var create = new TestCreateMedalLogic(server);
            Assert.Equal(new LanguageCode("en"), create.Bean.DefaultLanguageCode);
            // The bean offers three medal types.
            Assert.Equal(3, create.Bean.MedalTypes.Count);
            create.Bean.Weight = 50;
            create.Bean.Activate = false;
            create.Bean.SelectedType = create.Bean.IconType;
            create.Bean.LocalizedInfos[new LanguageCode("en")] = new MedalBean.LocalizedInfo(name, "Given once");
            // A language with neither text is not sent.
            create.Bean.LocalizedInfos[new LanguageCode("de")] = new MedalBean.LocalizedInfo("", "");
            Assert.True(await Save(create.Bean));

            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Player awards", "Medals"));
            var row = Medal(explorer, name);
            Assert.Equal("Icon", row.MedalType.Value);
            Assert.Equal("Inactive", row.Status);
            Assert.Equal(0, row.AwardCountLink.Value);
            Assert.False(row.AwardCountLink.Showlink);

            // GET_MEDAL is called directly with the row's GUID prepared for transport. Only en
            // comes back, which confirms the empty de entry was dropped.
            var loaded = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_MEDAL, server, new object[] { row.Guid.PrepareGuid() }, typeof(BLMedal));
            var medal = loaded.Objects.Cast<BLMedal>().Single();
            Assert.Equal(new[] { new LanguageCode("en") }, medal.Names.Keys);
            Assert.Equal(50, medal.Weight);

            var edit = new TestEditMedalLogic(medal, server);
            edit.Bean.Weight = 70;
            // Takes from MedalTypes the key equal to the cached PrivateMedal constant, so the bean
            // gets one of its own keys.
            edit.Bean.SelectedType = edit.Bean.MedalTypes.Keys.First(type => type.Equals(SessionDataCache.Instance[server].Constants.MedalTypes.PrivateMedal));
            edit.Bean.LocalizedInfos[new LanguageCode("en")] = new MedalBean.LocalizedInfo(name, "");
            Assert.True(await Save(edit.Bean));
            await explorer.LoadReport();
            row = Medal(explorer, name);
            Assert.Equal(70, row.Weight);
            Assert.Equal("Private medal", row.MedalType.Value);
            // An empty description is not kept, and the row shows none.
            Assert.Null(row.Description);
        }

        [Fact]
        public void DeactivateAndActivateApplyOnlyToMedalsInTheOtherStateAndReloadTheList() => UiThread.Run(async () =>
        {
            var server = await GlobalSession.Login();
            var create = new TestCreateMedalLogic(server);
            var name = "Medal " + Guid.NewGuid().ToString("N");
            create.Bean.LocalizedInfos[new LanguageCode("en")] = new MedalBean.LocalizedInfo(name, null);
            create.Bean.Activate = true;
            Assert.True(await Save(create.Bean));
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Player awards", "Medals"));
            var args = new ActionArgs(explorer, false);
            var deactivate = ActionManager.Instance.GetAction(typeof(DeactivateMedalAction));
            var activate = ActionManager.Instance.GetAction(typeof(ActivateMedalAction));

            explorer.SetSelectedObjects(new[] { Medal(explorer, name) });
            // Only the action that changes the medal's current state is enabled.
            Assert.Equal(ActionState.Normal, deactivate.CheckActionState(args));
            Assert.Equal(ActionState.Disabled, activate.CheckActionState(args));
            // The waiter is created before the call, so the reload that Deactivate triggers cannot
            // be missed.
            var reload = GlobalSession.NextReload(explorer);
            deactivate.Call(args);
            await reload;

            // Selected again with the reloaded row, because the reload replaced the row objects.
            explorer.SetSelectedObjects(new[] { Medal(explorer, name) });
            Assert.Equal("Inactive", Medal(explorer, name).Status);
            Assert.Equal(ActionState.Disabled, deactivate.CheckActionState(args));
            Assert.Equal(ActionState.Normal, activate.CheckActionState(args));

            // Delete confirms in a dialog first; the server then drops the medal.
            var shown = Dialogs.Answer("Yes");
            ActionManager.Instance.GetAction(typeof(DeleteMedalAction)).Call(args);
            Assert.Contains($"Delete the medal \"{name}\"?", Assert.Single(shown));
            await ReportsSession.ReloadUntil(explorer, () => explorer.Rows.All(row => ((BLMedalListItem)row).Name != name));
            // Updating a medal whose GUID is unknown comes back not loaded.
            var again = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.UPDATE_MEDAL, server, new object[] { new TMedal { guid = new TGuid { value = "no-such-medal" } } });
            Assert.False(again.IsLoaded);
        });

        [Fact]
        public void AMedalsImageComesBackWithItsRowAndItsEditFormSavesOnlyOnceTheMedalHasCome() => UiThread.Run(async () =>
        {
            using (var files = new UpdateFilesServer())
            {
                // A server of its own, whose kept files are served at its URL.
                ServerManager.Instance.SetChannel(files.Url, new GameServer { FilesFolder = files.Root });
                var server = await ReportsSession.LoginAt(files.Url);
                byte[] image;
                using (var bitmap = new Bitmap(2, 2))
                {
                    image = bitmap.ToByteArray(ImageFormat.Png);
                }

                var create = new TestCreateMedalLogic(server);
                var name = "Medal " + Guid.NewGuid().ToString("N");
                create.Bean.LocalizedInfos[new LanguageCode("en")] = new MedalBean.LocalizedInfo(name, null);
                // Only the small image is set, so the row's BigImage stays null.
                create.Bean.SmallImage = image;
                Assert.True(await Save(create.Bean));
                var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Player awards", "Medals"));
                Assert.Equal(image, Medal(explorer, name).SmallImage.Content);
                Assert.Null(Medal(explorer, name).BigImage);

                // The form opens at once; its Save is off until the medal (and its image) has come.
                explorer.SetSelectedObjects(new[] { Medal(explorer, name) });
                ActionManager.Instance.GetAction(typeof(EditMedalAction)).Call(new ActionArgs(explorer, false));
                // The edit action opens a MedalForm, and it is the only one open.
                var form = Application.OpenForms.OfType<MedalForm>().Single();
                var save = Dialogs.Controls(form).OfType<Button>().Single(button => button.Text == "Save");
                Assert.False(save.Enabled);
                // Waits until Save turns on, that is, until the medal has loaded; the picture box
                // then holds its image.
                Driver.Until(() => save.Enabled);
                Assert.NotNull(Dialogs.Controls(form).OfType<PictureBox>().First().Image);
                save.PerformClick();
                // The form closes once it is saved, and the image comes back unchanged.
                Driver.Until(() => form.IsDisposed);
                await explorer.LoadReport();
                Assert.Equal(image, Medal(explorer, name).SmallImage.Content);
            }
        });

        [Fact]
        public async Task AwardsListFiltersByPlayerAndTheIssuedLinkOpensTheMedalsAwards()
        {
            var server = await GlobalSession.Login();
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Player awards", "Awarded players"));
            var filter = (BLPlayerAwardFilter)explorer.CurrentFilter;
            // Logins are sorted before comparing, since the row order is not checked.
            Assert.Equal(new[] { "alice", "bob" }, explorer.Rows.Cast<BLPlayerAward>().Select(row => row.PlayerLink.Name).OrderBy(login => login));
            var alice = explorer.Rows.Cast<BLPlayerAward>().Single(row => row.PlayerLink.Name == "alice");
            Assert.Equal("player-1", alice.ContextId.Value);
            Assert.Equal(101, alice.ShortId.Value);

            // Upper case and padded spaces still match one login, so the typed value is trimmed
            // and matched case-insensitively on a part of the login.
            filter.PlayerLogin.Value = " LIC ";
            await explorer.LoadReport();
            Assert.Equal("alice", ((BLPlayerAward)Assert.Single(explorer.Rows)).PlayerLink.Name);
            // An uploaded list replaces the typed value and matches exactly.
            filter.PlayerLogin.Upload(new[] { "bob", "carol" });
            Assert.Null(filter.PlayerLogin.Value);
            await explorer.LoadReport();
            Assert.Equal("bob", ((BLPlayerAward)Assert.Single(explorer.Rows)).PlayerLink.Name);
            // An empty upload clears the list. The short id alone would match one award, so it is
            // the date range that leaves no rows.
            filter.PlayerLogin.Upload(new string[0]);
            filter.PlayerShortId.Value = 101;
            filter.DateRange = new BaseUI.BLDateRange(new DateTime(2026, 11, 10), null);
            await explorer.LoadReport();
            Assert.Empty(explorer.Rows);

            var medals = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Player awards", "Medals"));
            var medal = Medal(medals, "First win");
            // Goto on the issued link opens a new MedalExplorer and adds it last to FormManager's
            // controllers, hence the count rises by one.
            var count = FormManager.Instance.Controllers.Count;
            medals.LinksManager.Goto(new[] { medal }, MedalExplorer.AWARD_COUNT_LINK);
            var medalExplorer = Assert.IsType<MedalExplorer>(FormManager.Instance.Controllers.Last());
            Assert.Equal(count + 1, FormManager.Instance.Controllers.Count);
            // The linked explorer offers one node; opening it loads the medal's two awards.
            await medalExplorer.OpenNode(server, Assert.Single(medalExplorer.GetNodes(server)));
            Assert.Equal(2, medalExplorer.Rows.Count);
            // Its filter sends the medal's id in concreteMedalIds.
            Assert.Equal("medal-1", ((TPlayerAwardListFilter)((BLPlayerAwardFilter)medalExplorer.CurrentFilter).GetTransport()).concreteMedalIds.Single().value);

            // In the Player Explorer a player link opens, the awards are the player's own.
            var playerExplorer = new PlayerExplorer();
            // The explorer is loaded with the player's id before its Awards node is opened.
            playerExplorer.Load(new BLGUIDList(new[] { alice.PlayerLink.Id }));
            await playerExplorer.OpenNode(server, playerExplorer.GetNodes(server).Single(node => node.Caption == "Awards"));
            Assert.Equal("alice", ((BLPlayerAwardForPlayer)Assert.Single(playerExplorer.Rows)).PlayerLink.Name);
        }
    }
}
