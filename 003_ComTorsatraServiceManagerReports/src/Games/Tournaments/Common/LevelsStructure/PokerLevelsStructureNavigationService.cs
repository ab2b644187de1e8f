using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure
{
    /// <summary>
    /// What a levels structure picker's create, edit and view buttons open, and whether each is
    /// allowed; one per tournament type.
    /// </summary>
    public abstract class PokerLevelsStructureNavigationService
    {
        public bool CreateEnabled { get; protected set; }

        public bool ViewEnabled { get; protected set; }

        public bool EditEnabled { get; protected set; }

        /// <summary>
        /// Opens a new levels structure; onCreate gets whether it was saved and the saved structure.
        /// </summary>
        public abstract void Add(Action<bool, PokerLevelsStructureDictionaryItem> onCreate);

        public abstract void Edit(BLBaseGUID levelsStructureId, Action<bool, PokerLevelsStructureDictionaryItem> onSave);

        public abstract void View(BLBaseGUID levelsStructureId);
    }
}
