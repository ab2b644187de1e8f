using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure
{
    /// <summary>
    /// Reads the levels structures a server keeps for each kind of tournament.
    /// </summary>
    internal class PokerLevelsStructureRepository : BaseRepository
    {
        public PokerLevelsStructureRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The levels structures of the kind of tournament; not loaded when the call fails.
        /// </summary>
        public async Task<ListCallResult<PokerLevelsStructureDictionaryItem>> GetLevelsStructures(TournamentType tournamentType)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_POKER_LEVELS_STRUCTURES, server, new object[] { tournamentType.ToString() });
            return result.IsLoaded
                ? new ListCallResult<PokerLevelsStructureDictionaryItem>(result.Objects.Cast<TPokerLevelsStructureItem>()
                    .Select(item => new PokerLevelsStructureDictionaryItem(item.guid.GetBaseGUID(), item.name, item.hasZeroAnteLevel, item.editable))
                    .ToList())
                : ListCallResult<PokerLevelsStructureDictionaryItem>.EmptyList;
        }
    }
}
