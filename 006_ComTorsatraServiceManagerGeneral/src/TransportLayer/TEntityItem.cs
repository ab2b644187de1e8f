using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// One item of a server dictionary: its id and its name.
    /// </summary>
    [Serializable]
    public class TEntityItem : TBaseTransportObject
    {
        public TGuid guid;

        public string name;
    }

    /// <summary>
    /// The arguments of a dictionary-service lookup: the ids asked for, or null for all items.
    /// </summary>
    [Serializable]
    public class TEntityItemArgs : TBaseTransportObject
    {
        public TGuid[] guids;
    }
}
