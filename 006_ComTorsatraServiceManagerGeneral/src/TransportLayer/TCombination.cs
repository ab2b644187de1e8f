using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A poker card combination: its id, its name and the group it is listed under.
    /// </summary>
    [Serializable]
    public class TCombination : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        public string group;

        public bool? canSetPocketCardsInTop3ofFullHouse;
    }
}
