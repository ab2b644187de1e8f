/*
 * Reads one game type's high hand bonus configuration from transport into fixed values: the game
 * type GUID, its display name, the allowed minimum combinations and the pocket cards flag.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.PokerHighHandBonusParameters
{
    internal class HighHandBonusGameTypeConfig
    {
        public HighHandBonusGameTypeConfig(THhbGameTypeConfig transport, IServer server)
        {
            GameType = TLConverterBase.GetBaseGUID(transport.gameType);
            // The name is looked up in the shared session cache for the given server using
            // GameType, so GameType must be assigned first.
            GameTypeName = SessionDataCache.Instance[server].GamesConfig.PokerGameTypesDictionary[GameType];
            MinCombinations = transport.minCombinations.Select(combination => combination.Create()).ToList();
            ShowBothPocketCardsFlag = transport.showBothPocketCardsFlag;
        }

        public BLBaseGUID GameType { get; }
        public string GameTypeName { get; }
        public IReadOnlyList<Combination> MinCombinations { get; }
        public bool ShowBothPocketCardsFlag { get; }
    }
}
