using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Config;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category
{
    /// <summary>
    /// What the category editor shows: the category's config and blocks (in their order) and what
    /// a block's fields may be set to: the tags in use, the players filters and the link targets.
    /// </summary>
    public class QuickSeatCategoryData
    {
        public QuickSeatCategoryData(QuickSeatCategoryConfig config, IReadOnlyList<BLQuickSeatBlock> blocks, IReadOnlyList<string> tags,
            IReadOnlyList<BLAccessRuleItem> accessRules, InternalLinksData internalLinksData)
        {
            Config = config;
            Blocks = blocks;
            Tags = tags;
            AccessRules = accessRules;
            InternalLinksData = internalLinksData;
        }

        public QuickSeatCategoryConfig Config { get; }

        public IReadOnlyList<BLQuickSeatBlock> Blocks { get; }

        public IReadOnlyList<string> Tags { get; }

        public IReadOnlyList<BLAccessRuleItem> AccessRules { get; }

        public InternalLinksData InternalLinksData { get; }
    }

    /// <summary>
    /// Loads and saves one quick seat category's blocks for its editor.
    /// </summary>
    internal class QuickSeatCategoryService
    {
        private readonly QuickSeatRepository quickSeatRepository;
        private readonly UsedTagsRepository usedTagsRepository;
        private readonly AccessRuleRepository accessRuleRepository;
        private readonly InternalLinksDataService internalLinksDataService;
        private readonly SessionContext sessionContext;

        public QuickSeatCategoryService(QuickSeatRepository quickSeatRepository, UsedTagsRepository usedTagsRepository, AccessRuleRepository accessRuleRepository,
            InternalLinksDataService internalLinksDataService, SessionContext sessionContext)
        {
            this.quickSeatRepository = quickSeatRepository;
            this.usedTagsRepository = usedTagsRepository;
            this.accessRuleRepository = accessRuleRepository;
            this.internalLinksDataService = internalLinksDataService;
            this.sessionContext = sessionContext;
        }

        /// <summary>
        /// Everything the editor needs for the category; empty when the config or the blocks do not
        /// load. The players filters are the players' access rules.
        /// </summary>
        public async Task<CallResult<QuickSeatCategoryData>> Load(BLBaseGUID categoryId)
        {
            var config = await quickSeatRepository.GetQuickSeatCategoryConfig(categoryId);
            var blocks = await quickSeatRepository.GetQuickSeatBlocks(categoryId);
            if (!config.IsLoaded || !blocks.IsLoaded)
            {
                return CallResult<QuickSeatCategoryData>.Empty;
            }

            var tags = await usedTagsRepository.GetUsedTags();
            var rules = await accessRuleRepository.LoadRules(sessionContext.Constants.UserTypes.Player, null);
            var links = await internalLinksDataService.Load();
            return new CallResult<QuickSeatCategoryData>(new QuickSeatCategoryData(
                config.Value,
                blocks.Value.OrderBy(block => block.Order).ToList(),
                tags.IsLoaded ? tags.Value : new string[0],
                rules.IsLoaded ? rules.Objects : new BLAccessRuleItem[0],
                links));
        }

        /// <summary>
        /// Saves the blocks in the order given: each block's Order is its place in the list, from 1.
        /// </summary>
        public Task<AsyncCallEventArgs> Save(BLBaseGUID categoryId, IReadOnlyList<BLQuickSeatBlock> blocks)
        {
            var ordered = blocks.Select((block, index) =>
            {
                var copy = block.Clone();
                copy.CategoryId = categoryId;
                copy.Order = index + 1;
                return copy;
            }).ToList();
            return quickSeatRepository.SaveQuickSeatBlocks(categoryId, ordered);
        }
    }
}
