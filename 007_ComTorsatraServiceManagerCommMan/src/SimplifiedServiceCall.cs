using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Logging;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// Calls a method of a server's main service off the UI thread. The arguments are put into
    /// transport form before the call (an argument that cannot be sent throws at once); the reply's
    /// transports are built into the result types the caller names.
    /// </summary>
    public static class SimplifiedServiceCall
    {
        /// <summary>
        /// Raised, with the server as the sender, for each call that the server ran and that
        /// changed objects on it (its outcome has changed objects), before the caller gets the
        /// outcome.
        /// </summary>
        public static event EventHandler<AsyncCallEventArgs> ObjectsChanged;

        /// <summary>
        /// Calls without waiting for the answer.
        /// </summary>
        public static void AsyncCall(MethodId methodId, IServer server, object[] args)
        {
            AsyncCall(methodId, server, args, null, null);
        }

        public static void AsyncCall(MethodId methodId, IServer server, object[] args, EventHandler<AsyncCallEventArgs> callback)
        {
            AsyncCall(methodId, server, args, null, callback);
        }

        public static void AsyncCall(MethodId methodId, IServer server, Type resultType, EventHandler<AsyncCallEventArgs> callback)
        {
            AsyncCall(methodId, server, null, resultType, callback);
        }

        /// <summary>
        /// Raises callback with the outcome on the synchronization context of the calling thread
        /// (the UI thread for a UI caller), or on a pool thread when the caller has none.
        /// </summary>
        public static void AsyncCall(MethodId methodId, IServer server, object[] args, Type resultType, EventHandler<AsyncCallEventArgs> callback)
        {
            var context = SynchronizationContext.Current;
            var call = Call(methodId, server, args, Types(resultType));
            if (callback == null)
            {
                return;
            }

            call.ContinueWith(task =>
            {
                if (context == null)
                {
                    callback(server, task.Result);
                }
                else
                {
                    context.Post(state => callback(server, task.Result), null);
                }
            }, TaskScheduler.Default);
        }

        public static Task<AsyncCallEventArgs> AsyncCallTask(MethodId methodId, IServer server, Type resultType)
        {
            return Call(methodId, server, null, Types(resultType));
        }

        /// <summary>
        /// Sends a single argument, which is not an array of arguments.
        /// </summary>
        public static Task<AsyncCallEventArgs> AsyncCallTask(MethodId methodId, IServer server, object arg, Type resultType)
        {
            return Call(methodId, server, new[] { arg }, Types(resultType));
        }

        /// <summary>
        /// With no result type (or null) the reply's objects come back as raw transports.
        /// </summary>
        public static Task<AsyncCallEventArgs> AsyncCallTask(MethodId methodId, IServer server, object[] args, params Type[] resultTypes)
        {
            return AsyncCallTask(methodId, server, args, (IEnumerable<Type>)resultTypes);
        }

        /// <summary>
        /// Each transport of the reply is built into the one of resultTypes that takes it.
        /// </summary>
        public static Task<AsyncCallEventArgs> AsyncCallTask(MethodId methodId, IServer server, object[] args, IEnumerable<Type> resultTypes)
        {
            return Call(methodId, server, args, resultTypes?.Where(type => type != null).ToList() ?? new List<Type>());
        }

        private static IReadOnlyList<Type> Types(Type resultType)
        {
            return resultType == null ? new Type[0] : new[] { resultType };
        }

        private static Task<AsyncCallEventArgs> Call(MethodId methodId, IServer server, object[] args, IReadOnlyList<Type> resultTypes)
        {
            var connect = ServerConnect.From(server);
            var transports = TransportArguments.Prepare(args);
            return Task.Run(() =>
            {
                try
                {
                    var reply = connect.Channel.Call(methodId, transports);
                    var result = new AsyncCallEventArgs(
                        ResultFactory.Build(reply.Objects, resultTypes, server),
                        ResultFactory.Build(reply.ChangedObjects, resultTypes, server),
                        reply.LogicErrors.Select(error => new BLLogicError(error)).ToList(),
                        reply.TotalRecords);
                    if (result.IsLoaded && result.ChangedObjects.Count > 0)
                    {
                        ObjectsChanged?.Invoke(server, result);
                    }

                    return result;
                }
                catch (Exception e)
                {
                    Logger.Instance.GetLog(AppConstants.LogName_Main).error($"The call {methodId} to the server at {server.Url} failed.", e);
                    return AsyncCallEventArgs.Failed;
                }
            });
        }
    }
}
