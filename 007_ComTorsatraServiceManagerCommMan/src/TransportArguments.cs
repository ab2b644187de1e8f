/*
 * Converts each argument of a server call into a form the server accepts. Ids and transportable
 * objects become transport objects, and wire-ready values pass through unchanged. An argument that
 * fits none of these stops the call with a TorsatraException. The checks run in a fixed order, so
 * an object implementing several of these interfaces takes the first case that matches.
 */
using System;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// Puts the arguments of a call into the form the server takes: an id becomes a TGuid, a
    /// transportable object its transport; transports, plain values and arrays of them stay as they are.
    /// </summary>
    internal static class TransportArguments
    {
        public static object[] Prepare(object[] args)
        {
            // A null array becomes an empty array, while a null element stays null in the result.
            return args == null ? new object[0] : args.Select(Prepare).ToArray();
        }

        private static object Prepare(object arg)
        {
            switch (arg)
            {
                case null:
                    return null;
                case BLBaseGUID guid:
                    return BLHelper.PrepareGuid(guid);
                case ITransportable transportable:
                    return transportable.GetTransport();
                case IDictionaryServiceTransportable dictionaryTransportable:
                    return dictionaryTransportable.CreateTransport();
            }

            // Types that implement only the generic ITransportable<> are reached through
            // reflection, because the closed type argument is not known here. If a type has
            // several such interfaces, whichever one GetInterfaces returns first is used.
            var typedTransportable = arg.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ITransportable<>));
            if (typedTransportable != null)
            {
                return typedTransportable.GetMethod(nameof(ITransportable<TBaseTransportObject>.CreateTransport)).Invoke(arg, null);
            }

            var type = arg.GetType();
            // An array passes only if its element type is a wire type, and its elements are never
            // converted. So an object[] is rejected even when every element would pass on its own.
            if (IsWireType(type) || (type.IsArray && IsWireType(type.GetElementType())))
            {
                return arg;
            }

            throw new TorsatraException($"An argument of type {type.FullName} cannot be sent to the server.");
        }

        private static bool IsWireType(Type type)
        {
            return typeof(TBaseTransportObject).IsAssignableFrom(type) || type.IsPrimitive || type == typeof(string)
                   || type == typeof(decimal) || type == typeof(DateTime);
        }
    }
}
