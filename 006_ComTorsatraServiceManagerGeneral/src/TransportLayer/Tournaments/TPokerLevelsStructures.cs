using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A poker levels structure as the settings screens list it: id, name, whether a level has no
    /// ante, and whether it may be edited.
    /// </summary>
    [Serializable]
    public class TPokerLevelsStructureItem : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        public bool hasZeroAnteLevel;

        public bool editable;
    }
}
