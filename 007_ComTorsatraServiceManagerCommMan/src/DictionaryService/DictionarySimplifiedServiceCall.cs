using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Logging;

namespace Com.Torsatra.ServiceManager.CommManagers.DictionaryService
{
    /// <summary>
    /// Calls a method of a server's dictionary service off the UI thread and builds each item of the
    /// answer into T through its (transport, IServer) constructor.
    /// </summary>
    public static class DictionarySimplifiedServiceCall
    {
        /// <summary>
        /// An object[] passed alone is the list of arguments; anything else is one argument each.
        /// </summary>
        public static Task<DictionaryServiceResult<T>> AsyncCallTask<T>(DictionaryServiceMethodId methodId, IServer server, params object[] args)
        {
            var connect = ServerConnect.From(server);
            var transports = TransportArguments.Prepare(args);
            return Task.Run(() =>
            {
                var log = Logger.Instance.GetLog(AppConstants.LogName_Main);
                try
                {
                    var reply = connect.Channel.CallDictionary(methodId, transports);
                    if (reply.LogicErrors.Any())
                    {
                        log.warning($"The server at {server.Url} refused {methodId}: {string.Join(", ", reply.LogicErrors.Select(e => e.code))}.");
                        return new DictionaryServiceResult<T>(false, new T[0]);
                    }

                    var types = new[] { typeof(T) };
                    var objects = reply.Objects.Select(item => (T)ResultFactory.Build(item, types, server)).ToList();
                    return new DictionaryServiceResult<T>(true, objects);
                }
                catch (Exception e)
                {
                    log.error($"The call {methodId} to the server at {server.Url} failed.", e);
                    return new DictionaryServiceResult<T>(false, new T[0]);
                }
            });
        }

        /// <summary>
        /// Looks up named items (id and name) by the given arguments.
        /// </summary>
        public static Task<DictionaryServiceResult<BLEntityItem>> AsyncCallTask(DictionaryServiceMethodId methodId, IServer server, IDictionaryServiceTransportable args)
        {
            return AsyncCallTask<BLEntityItem>(methodId, server, args);
        }
    }
}
