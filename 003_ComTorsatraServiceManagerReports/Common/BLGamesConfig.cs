using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The server's game configuration: the game types it runs, by id with their names.
    /// </summary>
    public class BLGamesConfig
    {
        public BLGamesConfig(TGamesConfig transport)
        {
            PokerGameTypesDictionary = (transport?.pokerGameTypes ?? new TEntityItem[0])
                .ToDictionary(item => item.guid.GetBaseGUID(), item => item.name);
            BbjGameTypes = (transport?.bbjGameTypes ?? new TEntityItem[0])
                .ToDictionary(item => item.guid.GetBaseGUID(), item => item.name);
        }

        /// <summary>
        /// The poker game types' names by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> PokerGameTypesDictionary { get; }

        /// <summary>
        /// The names of the poker game types a bad-beat jackpot can be kept for, by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> BbjGameTypes { get; }
    }
}
