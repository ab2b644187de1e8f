/*
 * Tests the poker settings editor for game clients appearance, which covers games list
 * highlighting, games filter appearance and windfall tile highlighting. The UI test opens the
 * editor through its tree action and edits each section on its own tab. It then saves, opens the
 * editor again and checks what came back; a local files server serves the tile images the editor
 * downloads. Small helpers find controls by type or text, switch tabs and read each grid's Tag
 * column. The last test works on loaded data directly and checks the transport built for tile
 * images.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesFilterAppearance;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.HighlightWindfallTiles;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.Tests.AutoUpdater;
using Com.Torsatra.ServiceManager.Tests.Forms;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Forms.Driver;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    public class AppearanceTests
    {
        /// <summary>
        /// A login to a server stand-in of the test's own; the appearance the editor's action logic
        /// loads.
        /// </summary>
        private static async Task<(IServer, GameClientsAppearanceService, GameClientsAppearanceData)> Open()
        {
            var server = await ReportsSession.LoginToOwnServer("pokeradmin");
            // The appearance is loaded through the service of the editor's own action logic, and a
            // failed load fails the test here rather than later.
            var service = new GameClientsAppearanceActionLogic(server).Service;
            var data = await service.Load();
            Assert.True(data.IsLoaded);
            return (server, service, data.Value);
        }

        /// <summary>
        /// Opens the editor from the "Game clients appearance" action of the "Poker settings" folder,
        /// on the tab of the section.
        /// </summary>
        private static T Edit<T>(BLControllerBase explorer) where T : Control
        {
            // The action is called with the explorer of the open folder; the form it opens is then
            // searched for the one control of type T.
            ClubGamesSession.Node("Poker settings").TreeActions.OfType<EditGameClientsAppearanceAction>().Single().Call(new ActionArgs(explorer, true));
            var section = Dialogs.Controls(Opened<GameClientsAppearanceForm>()).OfType<T>().Single();
            Select(section);
            return section;
        }

        private static void Select(Control section)
        {
            ((TabControl)section.Parent.Parent).SelectedTab = (TabPage)section.Parent;
            Application.DoEvents();
        }

        /// <summary>
        /// Single throws unless exactly one button of the section has this text, so a renamed or
        /// duplicated button fails the test here.
        /// </summary>
        private static Button Button(Control section, string text) => Dialogs.Controls(section).OfType<Button>().Single(button => button.Text == text);

        private static ToolStripMenuItem Item(ToolStripItemCollection items, string text) => items.OfType<ToolStripMenuItem>().Single(item => item.Text == text);

        private static DataGridView Grid(Control section) => Dialogs.Controls(section).OfType<DataGridView>().Single();

        /// <summary>
        /// The Tag cell of each row, in grid order, is what the assertions compare.
        /// </summary>
        private static IEnumerable<string> Tags(Control section) => Grid(section).Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["Tag"].Value);

        [Fact]
        public void TheSectionsAreEditedInTheEditorOfPokerSettingsSavedAndOpenedAgain() => UiThread.Run(() =>
        {
            // Stored images are served, as the editor downloads a tile's image.
            using var files = new UpdateFilesServer();
            // The channel for the files server's URL gets a game server whose files folder is the
            // files server's root, so saved images can be fetched back from it.
            ServerManager.Instance.SetChannel(files.Url, new GameServer { FilesFolder = files.Root });
            var server = Wait(ReportsSession.LoginAt(files.Url, "pokeradmin"));
            var explorer = Wait(ReportsSession.Open(server, ClubGamesSession.Node("Poker settings")));
            var list = Edit<GamesInListHighlightingControl>(explorer);
            var form = list.FindForm();
            // Desktop and mobile entries of a tag make one row; custom tags come first.
            Assert.Equal(new[] { "featured", "Fast" }, Tags(list));
            Click(Button(list, "Add"));
            var menu = ShownMenu();
            // The Add menu groups attributes by kind; its TableAttribute submenu lists Deep and
            // Fast.
            Assert.Equal(new[] { "Deep", "Fast" }, Item(menu.Items, "TableAttribute").DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));
            // A tag chosen twice makes one row.
            Item(Item(menu.Items, "TournamentAttribute").DropDownItems, "Turbo").PerformClick();
            Item(Item(menu.Items, "TournamentAttribute").DropDownItems, "Turbo").PerformClick();
            menu.Close();
            var grid = Grid(list);
            Assert.Equal(new[] { "featured", "Fast", "Turbo" }, Tags(list));
            // Row 2 is the new Turbo row; its desktop colour and weight are checked again after
            // reopening.
            grid.Rows[2].Cells["DesktopColor"].Value = Color.Blue;
            grid.Rows[2].Cells["DesktopWeight"].Value = 700;
            // Making row 1 (Fast) the current cell picks it for Remove, which leaves featured and
            // Turbo.
            grid.CurrentCell = grid.Rows[1].Cells["Tag"];
            Click(Button(list, "Remove"));

            // The games filter copies the list's rows not yet saved, or its defaults once highlighting is off.
            var filter = Dialogs.Controls(form).OfType<GamesFilterAppearanceControl>().Single();
            Select(filter);
            Assert.Equal(new[] { "vip" }, Tags(filter));
            Click(Button(filter, "Copy from games list highlighting"));
            // vip stays first, and the copy brings featured and Turbo but not the removed Fast, so
            // the list's unsaved edits are what gets copied.
            Assert.Equal(new[] { "vip", "featured", "Turbo" }, Tags(filter));
            Select(list);
            Dialogs.Controls(list).OfType<CheckBox>().Single().Checked = false;
            Select(filter);
            Click(Button(filter, "Copy from games list highlighting"));
            // With highlighting unchecked, the copy appends the default tag new.
            Assert.Equal("new", Tags(filter).Last());

            // A blank tile tag adds nothing, nor a tag twice; a tile is kept with its image.
            var tiles = Dialogs.Controls(form).OfType<WindfallTilesHighlightingControl>().Single();
            Select(tiles);
            foreach (var tag in new[] { " ", "jackpot", "jackpot" })
            {
                Type(Dialogs.Controls(tiles).OfType<TextBox>().Single(), tag);
                Click(Button(tiles, "Add"));
            }

            // Of the three entries only one jackpot row remains, because the blank tag and the
            // repeat were refused.
            Assert.Equal(new[] { "jackpot" }, Tags(tiles));
            var image = new MemoryStream();
            // An 8 by 8 PNG is written to a temporary file so the icon picker has a real image to
            // read.
            new Bitmap(8, 8).Save(image, ImageFormat.Png);
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, image.ToArray());
            // A double click on the icon's cell picks its file; the icon shows, an empty one too.
            Dialogs.Pick(file);
            // OnCellDoubleClick is protected, so reflection raises the double click on row 0 of
            // the DesktopIconData column, which opens the file picker answered just above.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid(tiles), new object[] { new DataGridViewCellEventArgs(Grid(tiles).Columns["DesktopIconData"].Index, 0) });
            // The desktop icon shows as an image 8 wide, while the mobile cell, having no icon,
            // formats to null.
            Assert.Equal((8, null), (((Image)Grid(tiles).Rows[0].Cells["DesktopIconData"].FormattedValue).Width, Grid(tiles).Rows[0].Cells["MobileIconData"].FormattedValue));
            File.Delete(file);
            // Tile highlighting turned on here is checked again after reopening.
            Dialogs.Controls(tiles).OfType<CheckBox>().Single().Checked = true;
            Click(Dialogs.Controls(form).OfType<Button>().Single(button => button.Text == "Save"));
            // The editor is opened again only once the saved form has been disposed.
            Until(() => form.IsDisposed);

            list = Edit<GamesInListHighlightingControl>(explorer);
            Assert.Equal(new[] { "featured", "Turbo" }, Tags(list));
            // Both clients' looks of a tag come back in its row.
            var (featured, turbo) = (Grid(list).Rows[0].Cells, Grid(list).Rows[1].Cells);
            // Colours are compared as ARGB values because Color equality also compares names, so a
            // colour read back from data need not equal Color.Lime; featured's mobile look comes
            // from the server's data and Turbo's desktop look from the edit above.
            Assert.Equal((Color.Lime.ToArgb(), 400), (((Color)featured["MobileColor"].Value).ToArgb(), (int)featured["MobileWeight"].Value));
            Assert.Equal((Color.Blue.ToArgb(), 700), (((Color)turbo["DesktopColor"].Value).ToArgb(), (int)turbo["DesktopWeight"].Value));
            Assert.False(Dialogs.Controls(list).OfType<CheckBox>().Single().Checked);
            form = list.FindForm();
            // The filter keeps vip, the copied featured and Turbo, and the default new, each once.
            Assert.Equal(new[] { "vip", "featured", "new", "Turbo" }, Tags(Dialogs.Controls(form).OfType<GamesFilterAppearanceControl>().Single()));
            tiles = Dialogs.Controls(form).OfType<WindfallTilesHighlightingControl>().Single();
            Assert.Equal(new[] { "jackpot" }, Tags(tiles));
            // The icon cell holds the exact PNG bytes written before, so the image survived the
            // save and the download.
            Assert.Equal(image.ToArray(), Grid(tiles).Rows[0].Cells["DesktopIconData"].Value);
            Assert.True(Dialogs.Controls(tiles).OfType<CheckBox>().Single().Checked);
            // The reopened form is neither saved nor closed by the test, so it is disposed here.
            form.Dispose();
        });

        [Fact]
        public async Task WindfallTilesSendAnImageEntryPerClientThatHasOne()
        {
            var (server, service, data) = await Open();
            var tiles = data.Appearance.WindfallTilesHighlighting;
            // The loaded data has no tile tags yet, so the two rows set below are the only ones.
            Assert.Empty(tiles.Tags);
            var image = new byte[] { 1, 2, 3 };
            // jackpot has an image for both clients and plain has none.
            tiles.SetTags(new[] { new TileImagesRow("jackpot") { DesktopIconData = image, MobileIconData = image }, new TileImagesRow("plain") });
            tiles.Enabled = true;

            var transport = tiles.CreateTransport();
            var types = SessionDataCache.Instance[server].Constants.GameClientAppearanceTypes;
            Assert.True(transport.enabled);
            // Only jackpot appears, once per client type, desktop before mobile; plain, with no
            // image, sends no entry.
            Assert.Equal(new[] { ("jackpot", types.DesktopClient.Value), ("jackpot", types.MobileClient.Value) }, transport.tags.Select(tag => (tag.tag, tag.clientType.value)));
            // A new image goes with its bytes and no id.
            Assert.All(transport.tags, tag =>
            {
                Assert.Null(tag.image.guid);
                // Assert.Same requires the very array given to the row, not a copy.
                Assert.Same(image, tag.image.bytes);
            });
            // Saving the changed appearance through the same service must come back loaded.
            Assert.True((await service.Save(data.Appearance)).IsLoaded);
        }
    }
}
