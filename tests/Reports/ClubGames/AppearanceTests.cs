using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesFilterAppearance;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    public class AppearanceTests
    {
        /// <summary>
        /// Stands for the menu of a section's Add button: a test chooses a tag as a click would.
        /// </summary>
        private class TestTagsMenu : IGamesClientsTagsMenu
        {
            public event Action<TagType, string> TagSelected;

            public IReadOnlyDictionary<TagType, IReadOnlyList<string>> Tags { get; private set; }

            public void SetTags(IReadOnlyDictionary<TagType, IReadOnlyList<string>> tags) => Tags = tags;

            public void Choose(TagType type, string tag) => TagSelected?.Invoke(type, tag);
        }

        /// <summary>
        /// Stands for the games list section's control: its Save puts the presenter's rows into the
        /// section, as the control does.
        /// </summary>
        private class TestGamesListControl : IAppearanceControl
        {
            public Action OnSave { get; set; }

            public void Save() => OnSave?.Invoke();
        }

        /// <summary>
        /// A login to a server stand-in of the test's own; the service the editor's action logic
        /// builds, and the appearance it loads.
        /// </summary>
        private static async Task<(IServer, GameClientsAppearanceService, GameClientsAppearanceData)> Open()
        {
            var folder = ClubGamesSession.Node("Poker settings");
            Assert.Contains(folder.TreeActions, action => action is EditGameClientsAppearanceAction);
            var server = await ReportsSession.LoginToOwnServer("pokeradmin");
            var service = new GameClientsAppearanceActionLogic(server).Service;
            return (server, service, await Load(server));
        }

        private static async Task<GameClientsAppearanceData> Load(IServer server)
        {
            var data = await new GameClientsAppearanceActionLogic(server).Service.Load();
            Assert.True(data.IsLoaded);
            return data.Value;
        }

        [Fact]
        public async Task GamesListHighlightingEditsEachTagsLookPerClientAndSavesIt()
        {
            var (server, service, data) = await Open();
            var menu = new TestTagsMenu();
            var presenter = new GamesInListHighlightingTagsPresenter(menu, data.PredefinedTags);
            Assert.Equal(new[] { "Deep", "Fast" }, menu.Tags[TagType.TableAttribute]);
            Assert.Equal(new[] { "Knockout", "Turbo" }, menu.Tags[TagType.TournamentAttribute]);
            var section = data.Appearance.GamesInListHighlighting;
            presenter.SetTags(section.Tags);
            // Desktop and mobile entries of a tag make one row; custom tags come first.
            Assert.Equal(new[] { (TagType.CustomTag, "featured"), (TagType.TableAttribute, "Fast") }, presenter.Tags.Select(row => (row.Type, row.Tag)));
            var featured = presenter.Tags[0];
            Assert.Equal((255, 0, 0, 700), (featured.DesktopColor.R, featured.DesktopColor.G, featured.DesktopColor.B, featured.DesktopWeight));
            Assert.Equal((0, 255, 0, 400), (featured.MobileColor.R, featured.MobileColor.G, featured.MobileColor.B, featured.MobileWeight));

            menu.Choose(TagType.TournamentAttribute, "Turbo");
            menu.Choose(TagType.TournamentAttribute, "Turbo");
            menu.Choose(TagType.CustomTag, " ");
            Assert.Equal(3, presenter.Tags.Count);
            presenter.Tags[2].DesktopColor = Color.FromArgb(0, 0, 255);
            presenter.Tags[2].DesktopWeight = 700;
            presenter.RemoveTag(presenter.Tags[1]);
            section.SetTags(presenter.GetTags());
            Assert.True((await service.Save(data.Appearance)).IsLoaded);

            var again = await Load(server);
            var rows = again.Appearance.GamesInListHighlighting.Tags;
            Assert.Equal(new[] { "featured", "Turbo" }, rows.Select(row => row.Tag));
            // Colours go as HTML, a known colour by its name ("Red" or "#FF0000" alike).
            Assert.Equal((Color.Blue.ToArgb(), 700), (ColorTranslator.FromHtml(rows[1].DesktopColor).ToArgb(), rows[1].DesktopWeight));
            Assert.Equal(Color.Red.ToArgb(), ColorTranslator.FromHtml(rows[0].DesktopColor).ToArgb());
            Assert.True(again.Appearance.GamesInListHighlighting.Enabled);
        }

        [Fact]
        public async Task GamesFilterCopiesTheListsDesktopTagsOrItsDefaultsWhenHighlightingIsOff()
        {
            var (server, service, data) = await Open();
            var appearance = data.Appearance;
            var listPresenter = new GamesInListHighlightingTagsPresenter(new TestTagsMenu(), data.PredefinedTags);
            listPresenter.SetTags(appearance.GamesInListHighlighting.Tags);
            var listControl = new TestGamesListControl { OnSave = () => appearance.GamesInListHighlighting.SetTags(listPresenter.GetTags()) };
            var presenter = new GamesFilterAppearanceTagsPresenter(new TestTagsMenu(), listControl, data.PredefinedTags);
            presenter.SetTags(appearance.GamesFilterAppearance.Tags);
            Assert.Equal(new[] { "vip" }, presenter.Tags.Select(row => row.Tag));

            // A row added to the list but not yet saved into its section is copied too.
            listPresenter.AddTag(TagType.TournamentAttribute, "Knockout");
            presenter.CopyFromGamesInListHighlighting(appearance.GamesInListHighlighting, appearance.DefaultGamesInListHighlighting);
            Assert.Equal(new[] { "vip", "featured", "Fast", "Knockout" }, presenter.Tags.Select(row => row.Tag));

            appearance.GamesInListHighlighting.Enabled = false;
            presenter.CopyFromGamesInListHighlighting(appearance.GamesInListHighlighting, appearance.DefaultGamesInListHighlighting);
            Assert.Equal("new", presenter.Tags.Last().Tag);

            appearance.GamesFilterAppearance.SetTags(presenter.GetTags());
            Assert.True((await service.Save(appearance)).IsLoaded);
            var again = await Load(server);
            Assert.Equal(new[] { (TagType.CustomTag, "vip"), (TagType.CustomTag, "featured"), (TagType.CustomTag, "new"), (TagType.TableAttribute, "Fast"), (TagType.TournamentAttribute, "Knockout") },
                again.Appearance.GamesFilterAppearance.Tags.Select(tag => (tag.Type, tag.Tag)));
            Assert.False(again.Appearance.GamesInListHighlighting.Enabled);
        }

        [Fact]
        public async Task WindfallTilesSendAnImageEntryPerClientThatHasOne()
        {
            var (server, service, data) = await Open();
            var tiles = data.Appearance.WindfallTilesHighlighting;
            Assert.Empty(tiles.Tags);
            var image = new byte[] { 1, 2, 3 };
            tiles.SetTags(new[] { new TileImagesRow("jackpot") { DesktopIconData = image, MobileIconData = image }, new TileImagesRow("plain") });
            tiles.Enabled = true;

            var transport = tiles.CreateTransport();
            var types = SessionDataCache.Instance[server].Constants.GameClientAppearanceTypes;
            Assert.True(transport.enabled);
            Assert.Equal(new[] { ("jackpot", types.DesktopClient.Value), ("jackpot", types.MobileClient.Value) }, transport.tags.Select(tag => (tag.tag, tag.clientType.value)));
            // A new image goes with its bytes and no id.
            Assert.All(transport.tags, tag =>
            {
                Assert.Null(tag.image.guid);
                Assert.Same(image, tag.image.bytes);
            });
            Assert.True((await service.Save(data.Appearance)).IsLoaded);
        }
    }
}
