/*
 * Three contracts for building transport objects: an untyped one, one returning a single
 * TBaseTransportObject subtype, and one returning an array of that subtype.
 */
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic.Interfaces
{
    public interface ITransportable
    {
        object GetTransport();
    }

    public interface ITransportable<T> where T : TBaseTransportObject
    {
        T CreateTransport();
    }

    public interface ITransportableArray<T> where T : TBaseTransportObject
    {
        T[] CreateTransport();
    }
}
