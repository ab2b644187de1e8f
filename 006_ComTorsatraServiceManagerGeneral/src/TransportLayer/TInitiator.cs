using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// Who made a change or owns an object: the kind of initiator, its id and its name (none for
    /// the system).
    /// </summary>
    [Serializable]
    public class TInitiator : TBaseTransportObject
    {
        public TGuid type;

        public TGuid guid;

        public string name;
    }
}
