using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// A business object read from a server's transport of type T, edited, and sent back as one.
    /// </summary>
    public abstract class BLBaseEditable<T> : BLBaseLogicTransportable<T> where T : TBaseTransportObject
    {
        protected BLBaseEditable(T transport, IServer server)
            : base(transport)
        {
            Server = server;
        }

        /// <summary>
        /// The server the object came from.
        /// </summary>
        public IServer Server { get; }
    }
}
