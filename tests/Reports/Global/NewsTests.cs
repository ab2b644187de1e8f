/*
 * Runs the News tool of the Global area against the test server. Each test logs in through
 * GlobalSession and drives either the news editor view model or the registered actions. It then
 * reopens or reloads the News explorer and reads its BLNewsListItem rows to check what was stored.
 * Names get a random suffix so that tests sharing one server can each find their own row.
 * Asynchronous work is awaited through ReportsSession.Save, the Eventually poller or
 * GlobalSession.NextReload. Tests whose actions ask questions run on a UI thread, with the answers
 * queued beforehand through Dialogs.Answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Banner.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Text;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Text.View;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.TransportLayer;

using NodaTime;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Global
{
    public class NewsTests
    {
        /// <summary>
        /// Polls the condition every 50 ms for at most 600 tries, about 30 seconds, and stops early
        /// once it holds. The final assert checks the condition again, so a timeout fails the test
        /// instead of returning quietly.
        /// </summary>
        private static async Task Eventually(Func<bool> condition)
        {
            for (var i = 0; i < 600 && !condition(); i++)
            {
                await Task.Delay(50);
            }

            Assert.True(condition());
        }

        /// <summary>
        /// Returns the explorer for the Tools/News node. Callers read its Rows right after the
        /// await.
        /// </summary>
        private static async Task<BLControllerBase> OpenNews(IServer server)
        {
            return await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Tools", "News"));
        }

        /// <summary>
        /// Single throws when no row or more than one row has the name, so callers need unique
        /// names. That is why generated names carry a random suffix, and why the clone test counts
        /// rows instead of calling Row.
        /// </summary>
        private static BLNewsListItem Row(BLControllerBase explorer, string name)
        {
            return explorer.Rows.Cast<BLNewsListItem>().Single(row => row.NewsName == name);
        }

        /// <summary>
        /// Adds a news record of the News category in English through the editor.
        /// </summary>
        private static async Task<string> AddNews(IServer server)
        {
            // A GUID in N format is 32 hex digits without dashes; its first eight make the name
            // unique enough across runs on the shared server.
            var name = "News " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var editor = new NewsActionLogic(server).CreateViewModel();
            editor.Create();
            editor.Name = name;
            // The cast holds because a new record starts in the first category, whose first
            // content format is Text (see the next test).
            var text = (TextLocalizedNewsContentViewModel)editor.SelectedContentViewModel.LocalizedContentViewModels.First();
            text.Title = "Title";
            text.Text = "Body";
            // The URL link set here is what the edit test later reads back.
            text.Link.SelectedLinkType = InternalLinkType.Url;
            text.Link.Target = "https://example.test/";
            // Save returns false when the save fails, so the assert stops the helper before it
            // hands out a name that was never stored.
            Assert.True(await ReportsSession.Save(editor));
            return name;
        }

        [Fact]
        public async Task NewsListShowsTheRecordsWithTheirScheduleAndFiltersByStatus()
        {
            var server = await GlobalSession.Login();
            var node = GlobalSession.Node(ServerExplorer.NAME, "Tools", "News");
            // The node's default action edits, and its only tree action creates.
            Assert.IsType<EditNewsAction>(node.DefaultAction);
            Assert.IsType<CreateNewsAction>(Assert.Single(node.TreeActions));
            var explorer = await OpenNews(server);

            // Welcome is a record already on the server: it is published, shown permanently, has
            // no archive date and was created by the administrator login.
            var welcome = Row(explorer, "Welcome");
            Assert.Equal("Published", welcome.Status.Value);
            Assert.Equal("News", welcome.Category.Value);
            Assert.Equal("Permanently", welcome.ShowTime);
            Assert.False(welcome.PublishDate.Planned);
            Assert.Null(welcome.DisplayArchiveDate);
            Assert.Equal("admin", welcome.Creator);

            var filter = (BLNewsFilter)explorer.CurrentFilter;
            // Only the draft status is selected, and LoadReport applies it, so the published
            // Welcome record drops out of the rows.
            filter.Statuses.Select(new object[] { new BLBaseGUID("news-status-draft") });
            await explorer.LoadReport();
            Assert.DoesNotContain(explorer.Rows, row => ((BLNewsListItem)row).NewsName == "Welcome");
        }

        [Fact]
        public async Task AddedNewsIsADraftWithItsContentAndItsShowTimes()
        {
            var server = await GlobalSession.Login();
            var editor = new NewsActionLogic(server).CreateViewModel();
            editor.Create();
            Assert.Equal("Add news record", editor.Caption);
            // The first category offers its content formats; all sites start chosen.
            Assert.Equal(new[] { "Text", "Short and full text" }, editor.ContentViewModels.Select(content => content.Caption));
            Assert.Equal(new[] { "demo", "casino" }, editor.Faces.SelectedKeys);
            // A new record starts with priority 100.
            Assert.Equal(100, editor.Priority);

            // Nothing is saved without a name or with an archive date before the publish date.
            editor.ArchiveOn = true;
            // One day before the publish date makes the archive date invalid while ArchiveOn is
            // set.
            editor.ArchiveDate = editor.PublishDate.PlusDays(-1);
            // Validate takes a property name and returns whether that property passes. The archive
            // date counts only while ArchiveOn is on, so switching it off accepts the same early
            // date.
            Assert.False(editor.Validate(nameof(editor.ArchiveDate)));
            editor.ArchiveOn = false;
            Assert.True(editor.Validate(nameof(editor.ArchiveDate)));
            Assert.False(editor.Validate(nameof(editor.Name)));

            var name = "News " + Guid.NewGuid().ToString("N").Substring(0, 8);
            editor.Name = name;
            editor.ShowOn = true;
            // SelectedWeekDays holds System.DayOfWeek, where Sunday is 0, while IsoDayOfWeek runs
            // Monday 1 to Sunday 7. Modulo 7 therefore maps Monday 1 to 1 and Friday 5 to 5, and
            // would map Sunday 7 to 0.
            editor.SelectedWeekDays = new[] { IsoDayOfWeek.Monday, IsoDayOfWeek.Friday }.Select(day => (DayOfWeek)((int)day % 7)).ToList();
            editor.FromTime = new LocalTime(9, 0);
            editor.ToTime = new LocalTime(17, 30);
            var text = (TextLocalizedNewsContentViewModel)editor.SelectedContentViewModel.LocalizedContentViewModels.First();
            text.Title = "Hello";
            Assert.True(await ReportsSession.Save(editor));

            var explorer = await OpenNews(server);
            var row = Row(explorer, name);
            Assert.Equal("Draft", row.Status.Value);
            Assert.True(row.PublishDate.Planned);
            // ShowTime puts the time window first and the week days last. Only the start and the
            // end of the text are checked here.
            Assert.StartsWith("09:00-17:30 ", row.ShowTime);
            Assert.EndsWith(" on Mon, Fri", row.ShowTime);

            // GeNews is the repository method's name as it stands; its result's Value carries the
            // stored record with its content.
            var loaded = await new NewsRepository(server).GeNews(row.Guid);
            var content = Assert.IsType<TextNewsContent>(loaded.Value.Content);
            // Only the English localized content filled in by the editor comes back.
            Assert.Equal("Hello", Assert.Single(content.LocalizedContents).Title);
            // A record that is not there comes back not loaded.
            Assert.False((await new NewsRepository(server).GeNews(new BLBaseGUID("no-such-news"))).IsLoaded);
        }

        [Fact]
        public async Task PromotionsOfferTheirFormatsAndThePlayersFilterOfTheirArea()
        {
            var server = await GlobalSession.Login();
            var editor = new NewsActionLogic(server).CreateViewModel();
            editor.Create();
            editor.SelectedCategory = new BLBaseGUID("news-type-promotion");
            // Setting SelectedCategory alone is not enough; the command applies the change. The
            // rules load afterwards, which is why the next line polls.
            editor.CategoryChangedCommand.Execute(null);
            await Eventually(() => editor.AccessRulesVisible && editor.UserRuleViewModel.Items.Count > 0);
            // The empty choice, then the rules of the news players filter area only.
            Assert.Equal(new[] { "", "VIP players" }, editor.UserRuleViewModel.Items.Select(item => item.Value));
            // The promotion category brings its own content formats in place of the news ones.
            Assert.Equal(new[] { "Banner", "Icon and text", "Oriented banner" }, editor.ContentViewModels.Select(content => content.Caption));

            editor.Name = "Promotion " + Guid.NewGuid().ToString("N").Substring(0, 8);
            editor.UserRuleViewModel.SelectedKey = new BLBaseGUID("rule-vip");
            var banner = (BannerLocalizedNewsContentViewModel)editor.SelectedContentViewModel.LocalizedContentViewModels.First();
            // The first banner content takes a file item built from a name and bytes.
            banner.Image = new FileStorageItem("banner.png", new byte[] { 1, 2, 3 });
            Assert.True(await ReportsSession.Save(editor));

            var explorer = await OpenNews(server);
            // The list shows the chosen rule's display text in the users filter column.
            Assert.Equal("VIP players", Row(explorer, editor.Name).UsersFilter);

            // Back to a category without an area: no rule is sent.
            editor.SelectedCategory = new BLBaseGUID("news-type-news");
            editor.CategoryChangedCommand.Execute(null);
            // Polling, because the rules part is hidden only once the command's work has finished.
            await Eventually(() => !editor.AccessRulesVisible);
        }

        [Fact]
        public async Task EditKeepsTheRecordAndCloneSavesANewOne()
        {
            var server = await GlobalSession.Login();
            var name = await AddNews(server);
            var explorer = await OpenNews(server);
            var row = Row(explorer, name);

            var edit = new NewsActionLogic(server).CreateViewModel();
            edit.Edit(row.Guid);
            // Edit loads the record asynchronously. The name matching and SaveEnabled turning on
            // are the signs that the load has finished.
            await Eventually(() => edit.Name == name && edit.SaveEnabled);
            Assert.Equal("Edit news", edit.Caption);
            var text = (TextLocalizedNewsContentViewModel)edit.SelectedContentViewModel.LocalizedContentViewModels.First();
            Assert.Equal("Body", text.Text);
            Assert.Equal("https://example.test/", text.Link.Target);
            edit.Name = name + " edited";
            Assert.True(await ReportsSession.Save(edit));

            var clone = new NewsActionLogic(server).CreateViewModel();
            // Clone loads the record just edited, so it takes the edited name; saving it adds a
            // second record.
            clone.Clone(row.Guid);
            await Eventually(() => clone.Name == name + " edited");
            Assert.True(await ReportsSession.Save(clone));

            await explorer.LoadReport();
            // Two rows with the edited name show that the clone is a new record. No row keeps the
            // old name, because the edit changed the original in place.
            Assert.Equal(2, explorer.Rows.Cast<BLNewsListItem>().Count(news => news.NewsName == name + " edited"));
            Assert.DoesNotContain(explorer.Rows, news => ((BLNewsListItem)news).NewsName == name);
        }

        [Fact]
        public async Task SiteAdministratorsChangeOnlyTheNewsOfTheirSites()
        {
            var admin = await GlobalSession.Login();
            var editor = new NewsActionLogic(admin).CreateViewModel();
            editor.Create();
            editor.Name = "Both sites " + Guid.NewGuid().ToString("N").Substring(0, 8);
            ((TextLocalizedNewsContentViewModel)editor.SelectedContentViewModel.LocalizedContentViewModels.First()).Title = "Hi";
            Assert.True(await ReportsSession.Save(editor));

            // The same server, logged in as a second user.
            var siteAdmin = await ReportsSession.LoginAt(GlobalSession.Url, "siteadmin");
            // Each record's creator is the administrator who added it.
            var own = new NewsActionLogic(siteAdmin).CreateViewModel();
            own.Create();
            own.Name = "Demo only " + Guid.NewGuid().ToString("N").Substring(0, 8);
            ((TextLocalizedNewsContentViewModel)own.SelectedContentViewModel.LocalizedContentViewModels.First()).Title = "Hi";
            Assert.True(await ReportsSession.Save(own));
            var explorer = await OpenNews(siteAdmin);
            // Both creators are compared in one tuple assert.
            Assert.Equal(("admin", "siteadmin"), (Row(explorer, editor.Name).Creator, Row(explorer, own.Name).Creator));
            var both = Row(explorer, editor.Name);
            var demoOnly = Row(explorer, "Welcome");
            // Editable follows the record's sites, not its creator. The administrator's record,
            // saved with every site selected, is read-only for this user, while Welcome can be
            // changed.
            Assert.False(both.Editable);
            Assert.True(demoOnly.Editable);

            // The same ActionArgs is reused throughout; each CheckActionState reads the explorer's
            // current selection.
            var args = new ActionArgs(explorer, false);
            explorer.SetSelectedObjects(new[] { both });
            Assert.Equal(ActionState.Disabled, ActionManager.Instance.GetAction(typeof(EditNewsAction)).CheckActionState(args));
            Assert.Equal(ActionState.Disabled, ActionManager.Instance.GetAction(typeof(DeleteNewsAction)).CheckActionState(args));
            // Cloning needs only one of the record's sites.
            Assert.Equal(ActionState.Normal, ActionManager.Instance.GetAction(typeof(CloneNewsAction)).CheckActionState(args));
            explorer.SetSelectedObjects(new[] { both, demoOnly });
            // Adding one editable record to the selection turns Delete to Normal, even though the
            // read-only record is still selected.
            Assert.Equal(ActionState.Normal, ActionManager.Instance.GetAction(typeof(DeleteNewsAction)).CheckActionState(args));
        }

        [Fact]
        public void PublishArchiveAndDeleteChangeTheSelectedNews() => UiThread.Run(async () =>
        {
            var server = await GlobalSession.Login();
            var name = await AddNews(server);
            var explorer = await OpenNews(server);
            var row = Row(explorer, name);

            var publish = PublishNewsAction.CreateViewModel(new List<BLBase> { row });
            Assert.Equal(1, publish.SelectedCount);
            publish.IsArchive = true;
            // An archive date ten days ahead keeps the archive still to come once the record is
            // published.
            publish.ArchiveDate = LocalDateTime.FromDateTime(DateTime.Now.AddDays(10));
            var published = new TaskCompletionSource<bool>();
            // Saved reports the result as an event, so a TaskCompletionSource turns it into
            // something to await. TrySetResult ignores any later raise.
            publish.Saved += ok => published.TrySetResult(ok);
            publish.SaveCommand.Execute(null);
            Assert.True(await published.Task);
            await explorer.LoadReport();
            row = Row(explorer, name);
            Assert.Equal("Published", row.Status.Value);
            // The future archive date shows as planned.
            Assert.True(row.DisplayArchiveDate.Planned);

            // Archive asks first; a declined question leaves the news as it is, a confirmed one
            // archives it and reloads the list.
            var args = new ActionArgs(explorer, false);
            var archive = ActionManager.Instance.GetAction(typeof(NewsArchiveAction));
            explorer.SetSelectedObjects(new[] { row });
            // Answer queues the reply for the next question and returns the list that collects the
            // shown texts.
            var shown = Dialogs.Answer("No");
            archive.Call(args);
            Assert.Contains("Do you want to archive 1 selected news?", Assert.Single(shown));
            Dialogs.Answer("Yes");
            // The waiter is created before the call, so the reload that the confirmed archive
            // triggers cannot be missed.
            var reload = GlobalSession.NextReload(explorer);
            archive.Call(args);
            await reload;
            row = Row(explorer, name);
            Assert.Equal("Archived", row.Status.Value);
            // Once archived, the archive date is no longer planned.
            Assert.False(row.DisplayArchiveDate.Planned);

            explorer.SetSelectedObjects(new[] { row });
            shown = Dialogs.Answer("Yes");
            ActionManager.Instance.GetAction(typeof(DeleteNewsAction)).Call(args);
            Assert.Contains("Do you want to delete selected news?", Assert.Single(shown));
            // ReloadUntil keeps reloading until the deleted row is gone.
            await ReportsSession.ReloadUntil(explorer, () => explorer.Rows.All(news => ((BLNewsListItem)news).NewsName != name));
            // Deleting the same id again comes back not loaded, because the record no longer
            // exists.
            Assert.False((await new NewsRepository(server).DeleteNews(new[] { (BLBaseGUID)row.Guid })).IsLoaded);
        });
    }
}
