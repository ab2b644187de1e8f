/*
 * Builds the Add button's menu from a dictionary of tag types to tag names, and raises TagSelected
 * with the chosen type and tag. Each SetTags call clears the menu and rebuilds it from scratch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View
{
    /// <summary>
    /// The context menu of a section's Add button: a submenu per tag type with its tags.
    /// </summary>
    internal class GamesClientsTagsMenu : ContextMenuStrip, IGamesClientsTagsMenu
    {
        public event Action<TagType, string> TagSelected;

        public void SetTags(IReadOnlyDictionary<TagType, IReadOnlyList<string>> tags)
        {
            Items.Clear();
            foreach (var pair in tags)
            {
                var type = pair.Key;
                var submenu = new ToolStripMenuItem(type.ToString());
                foreach (var tag in pair.Value)
                {
                    // Each item's handler captures its own type and tag; when no one is
                    // subscribed, nothing is raised.
                    submenu.DropDownItems.Add(tag, null, (sender, args) => TagSelected?.Invoke(type, tag));
                }

                // A type with no tags still appears, but greyed out.
                submenu.Enabled = submenu.DropDownItems.Count > 0;
                Items.Add(submenu);
            }
        }
    }
}
