using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View
{
    /// <summary>
    /// The menu of the tags that can be added to a section, by type; choosing one raises
    /// TagSelected.
    /// </summary>
    internal interface IGamesClientsTagsMenu
    {
        event Action<TagType, string> TagSelected;

        void SetTags(IReadOnlyDictionary<TagType, IReadOnlyList<string>> tags);
    }

    /// <summary>
    /// A row of a section's tags grid: the tag and its type.
    /// </summary>
    internal abstract class TagViewModel
    {
        public TagType Type { get; set; }

        public string Tag { get; set; }
    }

    /// <summary>
    /// Keeps the editable rows of a section's tags: set from the section's tags, added from the
    /// menu (a tag at most once per type), removed, and given back as the section's tags.
    /// </summary>
    internal abstract class GameClientsTagsPresenter<TViewModel, TTag>
        where TViewModel : TagViewModel
    {
        protected GameClientsTagsPresenter(IGamesClientsTagsMenu menu, IReadOnlyDictionary<TagType, IReadOnlyList<string>> predefinedTags)
        {
            menu.SetTags(predefinedTags);
            menu.TagSelected += AddTag;
        }

        /// <summary>
        /// The rows the grid shows and edits.
        /// </summary>
        public BindingList<TViewModel> Tags { get; } = new BindingList<TViewModel>();

        public void SetTags(IEnumerable<TTag> tags)
        {
            Tags.Clear();
            foreach (var tag in tags)
            {
                Tags.Add(Convert(tag));
            }
        }

        public List<TTag> GetTags()
        {
            return Tags.Select(ConvertBack).ToList();
        }

        /// <summary>
        /// Adds a new row for the tag; a blank tag, or one the type has a row for, adds nothing.
        /// </summary>
        public void AddTag(TagType type, string tag)
        {
            if (string.IsNullOrWhiteSpace(tag) || Find(type, tag.Trim()) != null)
            {
                return;
            }

            Tags.Add(CreateTag(type, tag.Trim()));
        }

        public void RemoveTag(TViewModel viewModel)
        {
            Tags.Remove(viewModel);
        }

        /// <summary>
        /// Takes the tags' look in place of the rows of the same type and tag; other rows stay,
        /// tags with no row are added.
        /// </summary>
        protected void CopyTags(IEnumerable<TTag> tags)
        {
            foreach (var viewModel in tags.Select(Convert))
            {
                var row = Find(viewModel.Type, viewModel.Tag);
                if (row == null)
                {
                    Tags.Add(viewModel);
                }
                else
                {
                    Tags[Tags.IndexOf(row)] = viewModel;
                }
            }
        }

        protected abstract TViewModel Convert(TTag tagAppearance);

        protected abstract TTag ConvertBack(TViewModel viewModel);

        protected abstract TViewModel CreateTag(TagType type, string tag);

        private TViewModel Find(TagType type, string tag)
        {
            return Tags.FirstOrDefault(row => row.Type == type && row.Tag == tag);
        }
    }
}
