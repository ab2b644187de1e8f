using System;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// The id of an object as one server knows it: the value together with its server.
    /// </summary>
    [Serializable]
    public class BLGUID : BLBaseGUID
    {
        public BLGUID(IServer server, TGuid guid)
            : base(guid)
        {
            Server = server;
        }

        public IServer Server { get; }

        /// <summary>
        /// The bare id, without its server.
        /// </summary>
        public BLBaseGUID GetBase()
        {
            return new BLBaseGUID(Value);
        }
    }
}
