// Stands in for the operator's game server: answers the client's calls in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;

using Newtonsoft.Json.Linq;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    /// <summary>
    /// A game server in the client's own process, reached as the channel of a server URL. It answers
    /// each method it knows from its Store, which starts from data/server.json and keeps what the
    /// clients save; a method it does not know fails the call. It grants no licensed feature.
    /// </summary>
    public partial class GameServer : IServerChannel
    {
        /// <summary>
        /// Refuses a login whose name is unknown or whose password is wrong.
        /// </summary>
        public const string WRONG_LOGIN_OR_PASSWORD = "WRONG_LOGIN_OR_PASSWORD";

        private readonly Store store;

        private readonly string serverName;

        private readonly Version minClientVersion;

        private readonly Dictionary<string, Func<object[], ServerCallReply>> methods = new Dictionary<string, Func<object[], ServerCallReply>>();

        private readonly Dictionary<string, Func<object[], ServerCallReply>> dictionaryMethods = new Dictionary<string, Func<object[], ServerCallReply>>();

        private readonly Dictionary<Type, Func<object, IReadOnlyList<object>>> reports = new Dictionary<Type, Func<object, IReadOnlyList<object>>>();

        private readonly Dictionary<Type, string> tablesByRowType = new Dictionary<Type, string>();

        /// <summary>
        /// The administrator who logged in last, whose session the calls are (a server stands in for
        /// one client's connection).
        /// </summary>
        private TAdminLogin loggedIn;

        /// <summary>
        /// A server holding the data of data/server.json.
        /// </summary>
        public GameServer()
        {
            var data = ReadData();
            serverName = (string)data["server"]?["name"];
            Version.TryParse((string)data["server"]?["minClientVersion"], out minClientVersion);
            store = new Store(data);

            methods.Add(MethodIdCM.LOGIN.Name, Login);
            methods.Add(MethodIdCM.GET_REPORT.Name, GetReport);
            methods.Add(MethodIdCM.SAVE_OBJECT.Name, SaveObject);
            methods.Add(MethodIdCM.GET_SESSION_DATA.Name, AnswerSessionData(data));
            AnswerGlobal();
            AnswerClubGames();
            AnswerTableGroups();
            AnswerContests();
            AnswerPoker();
            AnswerTournaments();
            AnswerLiveTournaments();
            AnswerUsers();
            AnswerCasino();
            AnswerPokerHistory();
            AnswerTemplates();
            AnswerSatellite();
            AnswerBonuses();
        }

        public ServerCallReply Call(MethodId methodId, object[] arguments)
        {
            return Answer(methods, methodId.Name, arguments);
        }

        public ServerCallReply CallDictionary(DictionaryServiceMethodId methodId, object[] arguments)
        {
            return Answer(dictionaryMethods, methodId.Name, arguments);
        }

        private ServerCallReply Answer(Dictionary<string, Func<object[], ServerCallReply>> known, string method, object[] arguments)
        {
            if (!known.TryGetValue(method, out var answer))
            {
                throw new NotSupportedException($"The server stand-in does not answer {method}.");
            }

            lock (store)
            {
                return answer(arguments);
            }
        }

        /// <summary>
        /// Refuses a client version below the server's minClientVersion as incompatible, then finds
        /// the admin by login name (any case) and password (exact) in the "admins" table.
        /// </summary>
        private ServerCallReply Login(object[] arguments)
        {
            var args = (TLoginArgs)arguments[0];
            if (Version.TryParse(args.clientVersion, out var clientVersion) && clientVersion < minClientVersion)
            {
                return Refuse(LoginException.INCOMPATIBLE_VERSION);
            }

            var admin = store.Rows("admins").FirstOrDefault(row =>
                string.Equals((string)row["login"], args.login, StringComparison.OrdinalIgnoreCase)
                && (string)row["password"] == args.password);
            if (admin == null)
            {
                return Refuse(WRONG_LOGIN_OR_PASSWORD);
            }

            var result = new TLoginResult { serverName = serverName, admin = admin.ToObject<TAdminLogin>() };
            loggedIn = result.admin;
            return new ServerCallReply(new object[] { result });
        }

        /// <summary>
        /// Makes GET_REPORT answer a filter of type TFilter with the rows of table that match it, and
        /// SAVE_OBJECT keep a TRow in that table. The reports the client shows add themselves here.
        /// </summary>
        public void AddReport<TFilter, TRow>(string table) where TFilter : TBaseTransportObject where TRow : TBaseTransportObject
        {
            lock (store)
            {
                reports.Add(typeof(TFilter), filter => store.List<TRow>(table, filter));
                tablesByRowType.Add(typeof(TRow), table);
            }
        }

        /// <summary>
        /// The rows of the table that the filter's transport type names, filtered by its fields.
        /// </summary>
        private ServerCallReply GetReport(object[] arguments)
        {
            var filter = arguments.FirstOrDefault();
            if (filter == null || !reports.TryGetValue(filter.GetType(), out var list))
            {
                throw new NotSupportedException($"The server stand-in has no report for the filter {filter?.GetType().Name}.");
            }

            var rows = list(filter);
            return new ServerCallReply(rows, totalRecords: rows.Count);
        }

        /// <summary>
        /// Keeps the object in the table of its transport type; the stored row comes back as the
        /// changed object.
        /// </summary>
        private ServerCallReply SaveObject(object[] arguments)
        {
            var row = (TBaseTransportObject)arguments[0];
            if (!tablesByRowType.TryGetValue(row.GetType(), out var table))
            {
                throw new NotSupportedException($"The server stand-in keeps no {row.GetType().Name}.");
            }

            return new ServerCallReply(changedObjects: new object[] { store.Save(table, row) });
        }

        /// <summary>
        /// Answers a method by storing its one transport argument in table; the stored row comes back
        /// as the changed object.
        /// </summary>
        private void AnswerSave<T>(MethodId method, string table) where T : TBaseTransportObject
        {
            methods.Add(method.Name, args => new ServerCallReply(changedObjects: new object[] { store.Save(table, (T)args[0]) }));
        }

        /// <summary>
        /// Answers a method by the row of table whose guid is its one argument; NOT_FOUND when there is none.
        /// </summary>
        private void AnswerGet<T>(MethodId method, string table) where T : TBaseTransportObject
        {
            methods.Add(method.Name, args =>
            {
                var row = store.Get<T>(table, (TGuid)args[0]);
                return row == null ? Refuse("NOT_FOUND") : new ServerCallReply(new object[] { row });
            });
        }

        /// <summary>
        /// Answers a method by the rows of table that match its filter argument (all rows without one).
        /// </summary>
        private void AnswerList<T>(MethodId method, string table) where T : TBaseTransportObject
        {
            methods.Add(method.Name, args =>
            {
                var rows = store.List<T>(table, args.FirstOrDefault());
                return new ServerCallReply(rows.ToList<object>(), totalRecords: rows.Count);
            });
        }

        private static ServerCallReply Refuse(string code)
        {
            return new ServerCallReply(logicErrors: new[] { new TLogicError { code = code } });
        }

        private static JObject ReadData()
        {
            var data = ReadResource("ServerStandIn.data.server.json");
            // The areas' own data files add their tables and rows (arrays are joined) to it.
            foreach (var name in typeof(GameServer).Assembly.GetManifestResourceNames()
                         .Where(name => name.StartsWith("ServerStandIn.data.") && name != "ServerStandIn.data.server.json")
                         .OrderBy(name => name, StringComparer.Ordinal))
            {
                data.Merge(ReadResource(name), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
            }

            return data;
        }

        private static JObject ReadResource(string name)
        {
            using (var stream = typeof(GameServer).Assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
            {
                return JObject.Parse(reader.ReadToEnd());
            }
        }
    }
}
