using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A bonus given to a player by an operator: its amount (in a wallet) and a comment.
    /// </summary>
    [Serializable]
    public class TPlayerBonus : TBaseTransportObject
    {
        public TGuid guid;

        public TGuid player;

        public TMoney amount;

        public string comment;
    }
}
