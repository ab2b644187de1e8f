/*
 * Builds the block editors of a quick seat category. QuickSeatViewsFactory takes the block UI
 * types and makes one QuickSeatBlockViewModelFactory per block type. Each of these holds that
 * type's game list, one shared link factory and the category's messenger, and creates a
 * QuickSeatBlockViewModel per block. Every editor made this way talks over that same messenger.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block.Filters;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Config;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block.View
{
    /// <summary>
    /// Makes the editors of the blocks of one kind; they share the category editor's messenger.
    /// </summary>
    public class QuickSeatBlockViewModelFactory
    {
        /// <summary>
        /// Fixed at construction; every editor this factory makes receives this same list.
        /// </summary>
        private readonly IReadOnlyList<BLBaseGame> games;
        private readonly InternalLinkViewModelFactory internalLinkViewModelFactory;
        private readonly IMessenger messenger;

        public QuickSeatBlockViewModelFactory(QuickSeatBlockUiType uiType, IReadOnlyList<BLBaseGame> games, InternalLinkViewModelFactory internalLinkViewModelFactory, IMessenger messenger)
        {
            UiType = uiType;
            this.games = games;
            this.internalLinkViewModelFactory = internalLinkViewModelFactory;
            this.messenger = messenger;
        }

        public QuickSeatBlockUiType UiType { get; }

        public QuickSeatBlockViewModel Create(BLQuickSeatBlock block, QuickSeatBlockConfig config, QuickSeatCategoryData data)
        {
            // Each block gets its own link editor, limited to URL, game and cashier targets.
            var link = internalLinkViewModelFactory.Create(new[] { InternalLinkType.Url, InternalLinkType.Game, InternalLinkType.Cashier });
            return new QuickSeatBlockViewModel(block, config, data, games, link, messenger);
        }
    }

    /// <summary>
    /// Makes, for one server and category editor, the block editor factory of each kind of block:
    /// list and wizard blocks choose among the server's poker games, banners offer none.
    /// </summary>
    internal class QuickSeatViewsFactory
    {
        private readonly IServer server;
        private readonly IMessenger messenger;

        public QuickSeatViewsFactory(IServer server, IMessenger messenger)
        {
            this.server = server;
            this.messenger = messenger;
        }

        /// <summary>
        /// The games-services factory and the link factory are made once per call and shared by all
        /// the block-type factories built here.
        /// </summary>
        public IReadOnlyDictionary<QuickSeatBlockType, QuickSeatBlockViewModelFactory> CreateQuickSeatUiTypeViewFactories(IReadOnlyList<QuickSeatBlockUiType> quickSeatUiTypes)
        {
            var gamesServicesFactory = new QuickSeatGamesServicesFactory(server);
            var linkFactory = new InternalLinkViewModelFactory(server, messenger);
            // Keyed by block type; ToDictionary throws if two UI types have the same block type.
            return quickSeatUiTypes.ToDictionary(
                uiType => uiType.BlockType,
                uiType => new QuickSeatBlockViewModelFactory(uiType, Games(gamesServicesFactory, uiType.BlockType), linkFactory, messenger));
        }

        private IReadOnlyList<BLBaseGame> Games(QuickSeatGamesServicesFactory factory, QuickSeatBlockType blockType)
        {
            // Example: a banner type is neither a list nor a wizard type, so it gets an empty list
            // and no games service is asked.
            if (!QuickSeatBlockTypes.IsListType(blockType) && !QuickSeatBlockTypes.IsWizardType(blockType))
            {
                return new BLBaseGame[0];
            }

            // The block type's game service is given the keys of the server's cached poker games
            // dictionary and returns the games sorted.
            return factory.GetGameService(blockType).GetSortedGames(SessionDataCache.Instance[server].GamesConfig.PokerGamesDictionary.Keys);
        }
    }
}
