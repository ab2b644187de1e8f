/*
 * Edits the windfall tiles section. Its tag rows are copied into a binding list that the grid
 * shows. A text box with Add and Remove buttons changes that list, and Save writes the check box
 * and the list back to the section. Rows added or removed reach the section only through Save.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.HighlightWindfallTiles
{
    /// <summary>
    /// The windfall tiles section: whether it is on, and the tiles' images per tag and client.
    /// </summary>
    internal class WindfallTilesHighlightingControl : UserControl, IAppearanceControl
    {
        private readonly BLGameClientWindfallTilesHighlighting section;
        private readonly BindingList<TileImagesRow> rows;
        private readonly CheckBox enabledCheckBox = new CheckBox { Text = "Highlight windfall tiles with images", Dock = DockStyle.Top };
        private readonly AppearanceGrid grid = new AppearanceGrid();
        private readonly TextBox tagBox = new TextBox { Width = 150 };

        public WindfallTilesHighlightingControl(BLGameClientWindfallTilesHighlighting section)
        {
            this.section = section;
            rows = new BindingList<TileImagesRow>(section.Tags.ToList());
            enabledCheckBox.Checked = section.Enabled;
            grid.DataSource = rows;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35 };
            var add = new Button { Text = "Add" };
            var remove = new Button { Text = "Remove" };
            add.Click += (sender, args) =>
            {
                // Example: " Gold " becomes "Gold". Blank input, or a tag equal to an existing
                // row's tag, adds nothing. The comparison is ordinal and case-sensitive, so "gold"
                // would still be added.
                var tag = tagBox.Text.Trim();
                if (tag.Length > 0 && rows.All(row => row.Tag != tag))
                {
                    rows.Add(new TileImagesRow(tag));
                }
            };
            // With no current row the cast gives null, Remove finds no match, and the list is
            // unchanged.
            remove.Click += (sender, args) => rows.Remove(grid.CurrentRow?.DataBoundItem as TileImagesRow);
            panel.Controls.AddRange(new Control[] { tagBox, add, remove });
            Dock = DockStyle.Fill;
            Controls.Add(grid);
            Controls.Add(panel);
            Controls.Add(enabledCheckBox);
        }

        public void Save()
        {
            // Commits a pending cell edit before the rows are read.
            grid.EndEdit();
            section.Enabled = enabledCheckBox.Checked;
            section.SetTags(rows.ToList());
        }
    }
}
