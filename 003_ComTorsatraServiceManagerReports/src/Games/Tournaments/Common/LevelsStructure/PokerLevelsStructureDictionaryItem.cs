using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure
{
    /// <summary>
    /// A poker levels structure as the settings screens list it: its id and name, whether one of its
    /// levels has no ante, and whether it may be edited.
    /// </summary>
    public class PokerLevelsStructureDictionaryItem
    {
        public PokerLevelsStructureDictionaryItem(BLBaseGUID guid, string name, bool hasZeroAnteLevel, bool editable)
        {
            Guid = guid;
            Name = name;
            HasZeroAnteLevel = hasZeroAnteLevel;
            Editable = editable;
        }

        public BLBaseGUID Guid { get; }

        public string Name { get; }

        public bool HasZeroAnteLevel { get; }

        public bool Editable { get; }
    }
}
