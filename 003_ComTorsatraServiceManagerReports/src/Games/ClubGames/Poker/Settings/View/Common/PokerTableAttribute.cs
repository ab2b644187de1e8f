using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common
{
    /// <summary>
    /// The attributes of a poker table group the editor sets.
    /// </summary>
    internal enum PokerTableAttribute
    {
        Straddle,
        StraddleRestraddle,
        RunItTwice,
        RunItThreeTimes,
        Flipout,
        AllInOrFold,
        Boost,
        ButtonBlind
    }

    /// <summary>
    /// Maps the table attributes to the server's ids and back.
    /// </summary>
    internal class PokerTableAttributeEnumConverter : GuidEnumConverter<PokerTableAttribute>
    {
        public PokerTableAttributeEnumConverter(BLPokerTableAttributes ids)
            : base(new Dictionary<PokerTableAttribute, BLBaseGUID>
            {
                { PokerTableAttribute.Straddle, ids.Straddle },
                { PokerTableAttribute.StraddleRestraddle, ids.StraddleRestraddle },
                { PokerTableAttribute.RunItTwice, ids.RunItTwice },
                { PokerTableAttribute.RunItThreeTimes, ids.RunItThreeTimes },
                { PokerTableAttribute.Flipout, ids.Flipout },
                { PokerTableAttribute.AllInOrFold, ids.AllInOrFold },
                { PokerTableAttribute.Boost, ids.Boost },
                { PokerTableAttribute.ButtonBlind, ids.ButtonBlind }
            })
        {
        }

        /// <summary>
        /// The server's ids of the attributes, in their order.
        /// </summary>
        public IReadOnlyList<BLBaseGUID> CreateIdsList(IEnumerable<PokerTableAttribute> attributes)
        {
            return attributes.Select(CreateId).ToList();
        }
    }
}
