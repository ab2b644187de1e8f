/*
 * Puts three appearance sections on tabs over one shared GameClientsAppearanceData and saves
 * through a delegate the caller supplies. Save first has every section write its edits into
 * data.Appearance, then awaits the delegate with that single object. The form closes only when the
 * call loaded. Otherwise it stays open with Save enabled again, so the user can retry without
 * losing edits.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesFilterAppearance;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.HighlightWindfallTiles;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance
{
    /// <summary>
    /// The game clients appearance editor: a tab per section; Save puts each section's edits into
    /// the appearance and sends it, and closes when the server takes it.
    /// </summary>
    internal class GameClientsAppearanceForm : BaseForm
    {
        private readonly GameClientsAppearanceData data;
        private readonly Func<BLGameClientsAppearance, Task<AsyncCallEventArgs>> save;
        private readonly IAppearanceControl[] sections;
        private readonly Button saveButton = new Button { Text = "Save" };

        public GameClientsAppearanceForm(GameClientsAppearanceData data, Func<BLGameClientsAppearance, Task<AsyncCallEventArgs>> save)
        {
            this.data = data;
            this.save = save;
            Text = "Game clients appearance";
            Width = 900;
            Height = 600;
            var gamesList = new GamesInListHighlightingControl(data.Appearance.GamesInListHighlighting, data.PredefinedTags);
            // The filter section gets the games-list control and the whole appearance, not just
            // its own part.
            var gamesFilter = new GamesFilterAppearanceControl(data.Appearance, gamesList, data.PredefinedTags);
            var windfallTiles = new WindfallTilesHighlightingControl(data.Appearance.WindfallTilesHighlighting);
            // The order of this array is the order in which Save asks the sections to write their
            // edits.
            sections = new IAppearanceControl[] { gamesList, gamesFilter, windfallTiles };
            var tabs = new TabControl { Dock = DockStyle.Fill };
            AddTab(tabs, "Games in list highlighting", gamesList);
            AddTab(tabs, "Games filter", gamesFilter);
            AddTab(tabs, "Windfall tiles", windfallTiles);
            var closeButton = new Button { Text = "Close" };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            buttons.Controls.AddRange(new Control[] { closeButton, saveButton });
            Controls.Add(tabs);
            Controls.Add(buttons);
            saveButton.Click += async (sender, args) => await Save();
            closeButton.Click += (sender, args) => Close();
        }

        private static void AddTab(TabControl tabs, string caption, Control control)
        {
            var page = new TabPage(caption);
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
        }

        private async Task Save()
        {
            // Each section writes its edits into data.Appearance before sending; a section left
            // out of this loop would have its tab's changes lost.
            foreach (var section in sections)
            {
                section.Save();
            }

            // Disabled while the call is pending, so a second click cannot send it twice.
            saveButton.Enabled = false;
            var result = await save(data.Appearance);
            Invoke(() =>
            {
                // Re-enabled on both outcomes, though on success the form closes right after.
                saveButton.Enabled = true;
                if (result.IsLoaded)
                {
                    Close();
                }
            });
        }
    }
}
