using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A game type of the high combination contests on the wire: its name, its combinations and
    /// whether the "both pocket cards" option applies to it.
    /// </summary>
    [Serializable]
    public class THclGameTypeConfig : TBaseTransportObject
    {
        public TGuid gameType;

        public string gameTypeName;

        public TEntityItem[] combinations;

        public bool showBothPocketCardsFlag;
    }
}
