using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure
{
    /// <summary>
    /// Navigation for the levels structures of one kind of tournament. The levels structure editor
    /// is not in this build, so its buttons stay off and opening throws.
    /// </summary>
    internal class TournamentLevelsStructureNavigationService : PokerLevelsStructureNavigationService
    {
        public TournamentLevelsStructureNavigationService(TournamentType tournamentType)
        {
            TournamentType = tournamentType;
        }

        public TournamentType TournamentType { get; }

        public override void Add(Action<bool, PokerLevelsStructureDictionaryItem> onCreate)
        {
            throw new NotSupportedException("The levels structure editor is not in this build.");
        }

        public override void Edit(BLBaseGUID levelsStructureId, Action<bool, PokerLevelsStructureDictionaryItem> onSave)
        {
            throw new NotSupportedException("The levels structure editor is not in this build.");
        }

        public override void View(BLBaseGUID levelsStructureId)
        {
            throw new NotSupportedException("The levels structure editor is not in this build.");
        }
    }
}
