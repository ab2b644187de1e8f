using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// A business object that is sent to the server as a transport of type T, which its subclass
    /// builds.
    /// </summary>
    public abstract class BLBaseLogicTransportable<T> : ITransportable<T> where T : TBaseTransportObject
    {
        protected BLBaseLogicTransportable()
        {
        }

        /// <summary>
        /// The subclass reads the fields it keeps from the transport itself.
        /// </summary>
        protected BLBaseLogicTransportable(T transport)
        {
        }

        public T CreateTransport()
        {
            return ConverToTransport();
        }

        protected abstract T ConverToTransport();
    }
}
