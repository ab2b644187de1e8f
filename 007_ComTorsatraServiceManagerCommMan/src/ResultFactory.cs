using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// Builds the transports a server sent into the BL types the caller named, through each type's
    /// (transport, IServer) constructor, public or not.
    /// </summary>
    internal static class ResultFactory
    {
        /// <summary>
        /// With no types named the transports stay as they are; what is not a transport (e.g. a
        /// container of changed properties) is never built.
        /// </summary>
        public static IReadOnlyList<object> Build(IReadOnlyList<object> items, IReadOnlyList<Type> types, IServer server)
        {
            if (types.Count == 0)
            {
                return items;
            }

            return items.Select(item => item is TBaseTransportObject ? Build(item, types, server) : item).ToList();
        }

        /// <summary>
        /// Of the named types, the one whose constructor takes the transport's own type, or the
        /// nearest base of it, builds the object.
        /// </summary>
        public static object Build(object transport, IReadOnlyList<Type> types, IServer server)
        {
            var constructor = types
                .SelectMany(type => type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                .Where(c => Takes(c, transport))
                .OrderByDescending(c => Depth(c.GetParameters()[0].ParameterType))
                .FirstOrDefault();
            if (constructor == null)
            {
                throw new TorsatraException(
                    $"None of {string.Join(", ", types.Select(t => t.Name))} is built from {transport.GetType().Name}.");
            }

            try
            {
                return constructor.Invoke(new[] { transport, server });
            }
            catch (TargetInvocationException e)
            {
                throw new TorsatraException($"{constructor.DeclaringType.Name} could not be built from {transport.GetType().Name}.", e.InnerException);
            }
        }

        private static bool Takes(ConstructorInfo constructor, object transport)
        {
            var parameters = constructor.GetParameters();
            return parameters.Length == 2 && parameters[0].ParameterType.IsInstanceOfType(transport)
                   && parameters[1].ParameterType == typeof(IServer);
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType)
            {
                depth++;
            }
            return depth;
        }
    }
}
