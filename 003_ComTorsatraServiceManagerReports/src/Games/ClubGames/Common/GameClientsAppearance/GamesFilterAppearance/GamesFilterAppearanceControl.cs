/*
 * Edits the games filter section of a game clients appearance. The section's tags are loaded into
 * a presenter, and the grid is bound to the presenter's list. Nothing is written back to the
 * section until Save runs. The presenter also gets the games list highlighting control and the
 * predefined tags. The copy button hands the presenter the current and default list highlighting,
 * so the filter's tags can be taken from there. Add picks a tag from the shared menu, and Remove
 * drops the grid's current row.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesFilterAppearance
{
    /// <summary>
    /// The games filter section: each tag's icon; the tags can be copied from the games list
    /// highlighting.
    /// </summary>
    internal class GamesFilterAppearanceControl : UserControl, IAppearanceControl
    {
        private readonly BLGameClientGamesFilterAppearance section;
        private readonly GamesFilterAppearanceTagsPresenter presenter;
        private readonly AppearanceGrid grid = new AppearanceGrid();

        public GamesFilterAppearanceControl(BLGameClientsAppearance appearance, IAppearanceControl gamesListControl, IReadOnlyDictionary<TagType, IReadOnlyList<string>> predefinedTags)
        {
            section = appearance.GamesFilterAppearance;
            var menu = new GamesClientsTagsMenu();
            presenter = new GamesFilterAppearanceTagsPresenter(menu, gamesListControl, predefinedTags);
            presenter.SetTags(section.Tags);
            grid.DataSource = presenter.Tags;
            var copyButton = new Button { Text = "Copy from games list highlighting", Dock = DockStyle.Top, Height = 30 };
            copyButton.Click += (sender, args) => presenter.CopyFromGamesInListHighlighting(appearance.GamesInListHighlighting, appearance.DefaultGamesInListHighlighting);
            Dock = DockStyle.Fill;
            Controls.Add(grid);
            // RemoveTag gets null when no row is current or the current item is not a
            // tag-with-icon row.
            Controls.Add(TagButtons.Create(menu, () => presenter.RemoveTag(grid.CurrentRow?.DataBoundItem as TagAppearanceWithIconViewModel)));
            Controls.Add(copyButton);
        }

        public void Save()
        {
            // Commits a cell still being edited, so GetTags below sees the last typed value.
            grid.EndEdit();
            section.SetTags(presenter.GetTags());
        }
    }
}
