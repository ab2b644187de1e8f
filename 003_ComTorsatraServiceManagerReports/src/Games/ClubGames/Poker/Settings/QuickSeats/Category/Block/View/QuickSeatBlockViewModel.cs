using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Config;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block.View
{
    /// <summary>
    /// Sent on the category editor's messenger when a block's name or status changes.
    /// </summary>
    public class QuickSeatBlockChangedMessage
    {
        public QuickSeatBlockChangedMessage(QuickSeatBlockViewModel block)
        {
            Block = block;
        }

        public QuickSeatBlockViewModel Block { get; }
    }

    /// <summary>
    /// A game attribute of a block: included or excluded.
    /// </summary>
    public class QuickSeatAttributeViewModel : BaseViewModel
    {
        private string name;
        private bool include = true;

        public string Name
        {
            get => name;
            set => SetPropertyValue(ref name, value);
        }

        public bool Include
        {
            get => include;
            set => SetPropertyValue(ref include, value);
        }
    }

    /// <summary>
    /// A game a block may offer, chosen or not.
    /// </summary>
    public class QuickSeatGameViewModel : BaseViewModel
    {
        private bool isSelected;

        public QuickSeatGameViewModel(BLBaseGame game, bool isSelected)
        {
            Game = game;
            this.isSelected = isSelected;
        }

        public BLBaseGame Game { get; }

        public bool IsSelected
        {
            get => isSelected;
            set => SetPropertyValue(ref isSelected, value);
        }
    }

    /// <summary>
    /// The editor of one quick seat block: its name and status, and the fields its kind has in the
    /// category (games, game attributes, tag, players filter, link).
    /// </summary>
    public class QuickSeatBlockViewModel : BaseViewModel
    {
        private readonly BLQuickSeatBlock block;
        private readonly QuickSeatBlockConfig config;
        private readonly IMessenger messenger;
        private string name;
        private bool active;
        private string tag;
        private BLBaseGUID accessRuleId;

        public QuickSeatBlockViewModel(BLQuickSeatBlock block, QuickSeatBlockConfig config, QuickSeatCategoryData data, IReadOnlyList<BLBaseGame> games,
            InternalLinkViewModel link, IMessenger messenger)
        {
            this.block = block;
            this.config = config;
            this.messenger = messenger;
            name = block.Name;
            active = block.Status == QuickSeatBlockStatus.Active;
            tag = block.Tag;
            accessRuleId = block.AccessRuleId;
            Games = games.Select(game => new QuickSeatGameViewModel(game, block.Games.Contains(game.Name))).ToList();
            Attributes = new ObservableCollection<QuickSeatAttributeViewModel>(
                block.Attributes.Select(pair => new QuickSeatAttributeViewModel { Name = pair.Key, Include = pair.Value }));
            Tags = data.Tags;
            AccessRules = data.AccessRules;
            Link = link;
            Link.SetData(data.InternalLinksData);
            Link.SetLink(block.Link);
        }

        public QuickSeatBlockType BlockType => block.BlockType;

        public string Name
        {
            get => name;
            set
            {
                if (SetPropertyValue(ref name, value))
                {
                    messenger.Send(new QuickSeatBlockChangedMessage(this));
                }
            }
        }

        public bool Active
        {
            get => active;
            set
            {
                if (SetPropertyValue(ref active, value))
                {
                    messenger.Send(new QuickSeatBlockChangedMessage(this));
                }
            }
        }

        public bool HasGames => config.HasField(QuickSeatBlockField.Games);

        public bool HasAttributes => config.HasField(QuickSeatBlockField.Attributes);

        public bool HasTag => config.HasField(QuickSeatBlockField.Tag);

        public bool HasAccessRule => config.HasField(QuickSeatBlockField.AccessRule);

        public bool HasLink => config.HasField(QuickSeatBlockField.Link);

        /// <summary>
        /// The games the block may offer, by caption, those it offers chosen.
        /// </summary>
        public IReadOnlyList<QuickSeatGameViewModel> Games { get; }

        public ObservableCollection<QuickSeatAttributeViewModel> Attributes { get; }

        /// <summary>
        /// The tags in use, to choose the block's tag from (or type another).
        /// </summary>
        public IReadOnlyList<string> Tags { get; }

        public string Tag
        {
            get => tag;
            set => SetPropertyValue(ref tag, value);
        }

        public IReadOnlyList<BLAccessRuleItem> AccessRules { get; }

        /// <summary>
        /// The players filter; null for all players.
        /// </summary>
        public BLBaseGUID AccessRuleId
        {
            get => accessRuleId;
            set => SetPropertyValue(ref accessRuleId, value);
        }

        /// <summary>
        /// The players filter as the list of rules shows it; ids are matched by value, since a
        /// rule's id is bound to its server.
        /// </summary>
        public BLAccessRuleItem SelectedAccessRule
        {
            get => AccessRules.FirstOrDefault(rule => rule.Guid?.Value == AccessRuleId?.Value);
            set => AccessRuleId = value?.Guid;
        }

        public InternalLinkViewModel Link { get; }

        /// <summary>
        /// The block as edited; a field its kind does not have in the category is left empty.
        /// </summary>
        public BLQuickSeatBlock GetBlock()
        {
            var edited = block.Clone();
            edited.Name = Name;
            edited.Status = Active ? QuickSeatBlockStatus.Active : QuickSeatBlockStatus.Inactive;
            // Games the server's games config does not know are not listed, so they stay as they were.
            edited.Games = HasGames
                ? block.Games.Where(game => Games.All(choice => choice.Game.Name != game))
                    .Concat(Games.Where(choice => choice.IsSelected).Select(choice => choice.Game.Name)).ToList()
                : new List<string>();
            edited.Attributes = HasAttributes
                ? Attributes.Where(attribute => !string.IsNullOrWhiteSpace(attribute.Name)).GroupBy(attribute => attribute.Name.Trim())
                    .ToDictionary(group => group.Key, group => group.Last().Include)
                : new Dictionary<string, bool>();
            edited.Tag = HasTag && !string.IsNullOrWhiteSpace(Tag) ? Tag.Trim() : null;
            edited.AccessRuleId = HasAccessRule ? AccessRuleId : null;
            edited.Link = HasLink ? Link.GetLink() : null;
            return edited;
        }

        /// <summary>
        /// The same block as a new one, not yet saved.
        /// </summary>
        public BLQuickSeatBlock GetCopy()
        {
            var copy = GetBlock();
            copy.Guid = null;
            return copy;
        }
    }
}
