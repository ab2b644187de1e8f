/*
 * Edits the games list highlighting section. The tags go through a presenter into a grid, and the
 * on/off flag goes into a check box; Save writes both back, and nothing reaches the section before
 * then. TagButtons builds the Add/Remove strip used by the sections: Add opens a tags menu, and
 * Remove calls back into whichever section built it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting
{
    /// <summary>
    /// The games list highlighting section: whether it is on, and each tag's look per client.
    /// </summary>
    internal class GamesInListHighlightingControl : UserControl, IAppearanceControl
    {
        private readonly BLGameClientGamesInListHighlighting section;
        private readonly GamesInListHighlightingTagsPresenter presenter;
        private readonly CheckBox enabledCheckBox = new CheckBox { Text = "Highlight games by tags", Dock = DockStyle.Top };
        private readonly AppearanceGrid grid = new AppearanceGrid();

        public GamesInListHighlightingControl(BLGameClientGamesInListHighlighting section, IReadOnlyDictionary<TagType, IReadOnlyList<string>> predefinedTags)
        {
            this.section = section;
            var menu = new GamesClientsTagsMenu();
            presenter = new GamesInListHighlightingTagsPresenter(menu, predefinedTags);
            presenter.SetTags(section.Tags);
            enabledCheckBox.Checked = section.Enabled;
            grid.DataSource = presenter.Tags;
            Dock = DockStyle.Fill;
            Controls.Add(grid);
            // RemoveTag gets null when no row is current or the current item is not a clients tag
            // row.
            Controls.Add(TagButtons.Create(menu, () => presenter.RemoveTag(grid.CurrentRow?.DataBoundItem as ClientsTagAppearanceRowViewModel)));
            Controls.Add(enabledCheckBox);
        }

        public void Save()
        {
            // Ends any open cell edit first; otherwise GetTags would miss the value still in the
            // editor.
            grid.EndEdit();
            section.Enabled = enabledCheckBox.Checked;
            section.SetTags(presenter.GetTags());
        }
    }

    /// <summary>
    /// The Add (opens the tags menu) and Remove buttons of a section.
    /// </summary>
    internal static class TagButtons
    {
        /// <summary>
        /// The caller supplies the remove callback, so each section removes its own kind of row;
        /// the panel itself only holds the two buttons.
        /// </summary>
        public static Control Create(ContextMenuStrip menu, System.Action remove)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35 };
            var add = new Button { Text = "Add" };
            var removeButton = new Button { Text = "Remove" };
            // Opens the menu just below the Add button, aligned with its left edge.
            add.Click += (sender, args) => menu.Show(add, 0, add.Height);
            removeButton.Click += (sender, args) => remove();
            panel.Controls.AddRange(new Control[] { add, removeButton });
            return panel;
        }
    }
}
