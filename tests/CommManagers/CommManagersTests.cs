/*
 * Exercises the client's service-call layer against GameServer. It covers logins through
 * ServerManager, SimplifiedServiceCall results returned either raw or built into a named BL type,
 * the turning of call arguments into transports, and logic error parameters. The static
 * constructor registers the channel once for the whole class, so every test shares
 * ServerManager.Instance and its list of active servers. The nested types serve as build targets
 * for results, as an argument that makes its own transport, as a server that no login produced,
 * and as a synchronization context that counts posts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.CommManagers
{
    public class CommManagersTests
    {
        /// <summary>
        /// Written with a trailing slash, while the channel is registered without one, so every
        /// call here depends on the two forms leading to the same channel.
        /// </summary>
        private const string Url = "http://localhost:8080/";

        static CommManagersTests()
        {
            // The same server in another form of its URL: the channel must still be found.
            ServerManager.Instance.SetChannel("http://localhost:8080", new GameServer());
        }

        /// <summary>
        /// A BL type built from the login's transport through a private constructor.
        /// </summary>
        private class LoginInfo
        {
            /// <summary>
            /// Private, and taking the login's transport plus the server: the result-building test
            /// expects SimplifiedServiceCall to reach this constructor through reflection and to
            /// hand it the same server object the call was made on.
            /// </summary>
            private LoginInfo(TLoginResult result, IServer server)
            {
                Name = result.serverName;
                Server = server;
            }

            public string Name { get; }

            public IServer Server { get; }
        }

        /// <summary>
        /// Takes only the base transport type and comes first in the type list. The test still
        /// expects a LoginInfo back, so being earlier in the list is not enough for this type to be
        /// the one built.
        /// </summary>
        private class BaseTransportInfo
        {
            private BaseTransportInfo(TBaseTransportObject transport, IServer server)
            {
            }
        }

        /// <summary>
        /// Not a transport itself but able to make one; Prepare is expected to put the result of
        /// CreateTransport, the TGuid "t1", in its place.
        /// </summary>
        private class Transportable : ITransportable<TGuid>
        {
            public TGuid CreateTransport() => new TGuid { value = "t1" };
        }

        /// <summary>
        /// An IServer built directly rather than returned by Login. Its URL leads to a registered
        /// channel, yet AsyncCall refuses it with ArgumentException, and Prepare only needs it as
        /// the owner of a BLGUID.
        /// </summary>
        private class OtherServer : IServer
        {
            public string ServerName => "other";

            public string Url => CommManagersTests.Url;
        }

        /// <summary>
        /// Runs each posted callback inline and counts it, so the completion handler runs on the
        /// posting thread before Post returns. Raised lets the test await the event arguments
        /// afterwards.
        /// </summary>
        private class Context : SynchronizationContext
        {
            public readonly TaskCompletionSource<AsyncCallEventArgs> Raised = new TaskCompletionSource<AsyncCallEventArgs>();

            /// <summary>
            /// A plain counter with no locking; the test reads it only after the single expected
            /// post has finished.
            /// </summary>
            public int Posts;

            public override void Post(SendOrPostCallback callback, object state)
            {
                Posts++;
                callback(state);
            }
        }

        /// <summary>
        /// Wraps a TLoginArgs in a one-element array, which is the argument list the tests pass for
        /// MethodIdCM.LOGIN.
        /// </summary>
        private static object[] LoginArgs(string login, string password) =>
            new object[] { new TLoginArgs { login = login, password = password } };

        [Fact]
        public async Task LoginReturnsTheAdminAndMakesTheServerActiveWhileAWrongPasswordIsRefused()
        {
            // The login is typed as "Admin" and comes back as the admin "admin", so the case of
            // the typed login does not stop the match.
            var server = await ServerManager.Instance.Login(Url, "Admin", "admin");

            Assert.Equal("Local game server", server.ServerName);
            Assert.Equal("admin", server.Admin.Login);
            Assert.False(server.Admin.IsFacesAdmin);
            // A plain admin passes HasAnyFace for any face name. A faces admin passes only when
            // one of his faces is in the list: "demo" makes the list match, and "other" alone does
            // not.
            Assert.True(server.Admin.HasAnyFace(new[] { "any" }));
            Assert.Contains(server, ServerManager.Instance.GetAllActiveServers());

            var siteAdmin = await ServerManager.Instance.Login(Url, "siteadmin", "siteadmin");
            Assert.True(siteAdmin.Admin.IsFacesAdmin);
            Assert.True(siteAdmin.Admin.HasAnyFace(new[] { "other", "demo" }));
            Assert.False(siteAdmin.Admin.HasAnyFace(new[] { "other" }));

            // A wrong password raises LoginException carrying one logic error and the server it
            // was tried on. That server must not be left among the active servers.
            var refused = await Assert.ThrowsAsync<LoginException>(() => ServerManager.Instance.Login(Url, "admin", "wrong"));
            Assert.Equal(GameServer.WRONG_LOGIN_OR_PASSWORD, refused.LogicErrors.Single().Code);
            Assert.DoesNotContain(refused.Server, ServerManager.Instance.GetAllActiveServers());
            // A URL with no channel registered fails as a TorsatraException before any login logic
            // runs.
            await Assert.ThrowsAsync<TorsatraException>(() => ServerManager.Instance.Login("http://localhost:9/", "admin", "admin"));
        }

        [Fact]
        public async Task ResultsAreBuiltIntoTheNamedTypeThroughTheirNonPublicConstructor()
        {
            var server = await ServerManager.Instance.Login(Url, "admin", "admin");

            // With a type list, each returned transport is built into a BL object. Without one, as
            // in the next call, the transport itself comes back.
            var built = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.LOGIN, server, LoginArgs("admin", "admin"),
                new List<Type> { typeof(BaseTransportInfo), typeof(LoginInfo) });
            var raw = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.LOGIN, server, LoginArgs("admin", "admin"));

            Assert.True(built.IsLoaded);
            var info = Assert.IsType<LoginInfo>(built.Objects.Single());
            Assert.Equal("Local game server", info.Name);
            // Same, not Equal: the constructor receives the very connection object the call was
            // made on.
            Assert.Same(server, info.Server);
            Assert.IsType<TLoginResult>(raw.Objects.Single());
        }

        [Fact]
        public async Task ALogicErrorComesBackOnTheCallersContextAndIsNotLoaded()
        {
            var server = await ServerManager.Instance.Login(Url, "admin", "admin");
            var context = new Context();
            var previous = SynchronizationContext.Current;
            // The context is installed only for the duration of the AsyncCall and restored in
            // finally. The completion must therefore go to the context captured at call time, not
            // to whichever one is current when the reply arrives.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                SimplifiedServiceCall.AsyncCall(MethodIdCM.LOGIN, server, LoginArgs("admin", "wrong"), typeof(LoginInfo),
                    (sender, eventArgs) => context.Raised.SetResult(eventArgs));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            var result = await context.Raised.Task;
            // Exactly one post shows that the completion was marshalled to the captured context
            // once.
            Assert.Equal(1, context.Posts);
            Assert.False(result.IsLoaded);
            // A logic error is reported in the event arguments rather than thrown, and no object
            // is built from the refused reply.
            Assert.Equal(GameServer.WRONG_LOGIN_OR_PASSWORD, result.LogicErrors.Single().Code);
            Assert.Empty(result.Objects);
        }

        [Fact]
        public async Task ACallThatFailsOnTheWayIsNotLoadedAndHasNoErrors()
        {
            var server = await ServerManager.Instance.Login(Url, "admin", "admin");

            // A method id that GameServer does not answer. The call completes without throwing,
            // but the result is not loaded and carries no logic errors.
            var unanswered = await SimplifiedServiceCall.AsyncCallTask(new MethodId("NOT_ANSWERED_BY_THE_STAND_IN"), server, new TGuid { value = "m1" }, typeof(LoginInfo));
            // BLAdminLogin is named as the target type for a login reply. The test expects nothing
            // to be built from it, and the whole result counts as not loaded.
            var unbuildable = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.LOGIN, server, LoginArgs("admin", "admin"), typeof(BLAdminLogin));

            Assert.False(unanswered.IsLoaded);
            Assert.Empty(unanswered.LogicErrors);
            Assert.False(unbuildable.IsLoaded);
            Assert.Empty(unbuildable.Objects);
            // Unlike the failures above, this one surfaces synchronously as an ArgumentException
            // from AsyncCall itself.
            Assert.Throws<ArgumentException>(() => SimplifiedServiceCall.AsyncCall(MethodIdCM.LOGIN, new OtherServer(), LoginArgs("admin", "admin")));
        }

        [Fact]
        public void ArgumentsAreNormalisedToTransportsAndAnythingElseIsRefused()
        {
            var server = new OtherServer();
            var transport = new TGuid { value = "x" };

            // BL objects, a transport maker and BL entity arguments are turned into their
            // transports. Transports, arrays of transports, booleans, numbers, strings and null
            // are expected to pass through unchanged.
            var prepared = TransportArguments.Prepare(new object[]
            {
                new BLGUID(server, new TGuid { value = "g1" }), new Transportable(), new BLEntityItemArgs(new[] { new BLBaseGUID("e1") }),
                transport, new[] { transport }, true, 5, "text", null
            });

            Assert.Equal("g1", Assert.IsType<TGuid>(prepared[0]).value);
            Assert.Equal("t1", Assert.IsType<TGuid>(prepared[1]).value);
            Assert.Equal("e1", Assert.IsType<TEntityItemArgs>(prepared[2]).guids.Single().value);
            // The pass-through values keep their order and positions after the converted ones,
            // null included.
            Assert.Equal(new object[] { transport, new[] { transport }, true, 5, "text", null }, prepared.Skip(3));
            // A plain object and an array of BL objects are refused; only arrays of transports are
            // let through.
            Assert.Throws<TorsatraException>(() => TransportArguments.Prepare(new object[] { new object() }));
            Assert.Throws<TorsatraException>(() => TransportArguments.Prepare(new object[] { new[] { new BLBaseGUID("a") } }));
        }

        [Fact]
        public void LogicErrorParametersConvertAndEmptyResultsStayEmpty()
        {
            // Parameters arrive as name/value strings on the transport, and GetParameter converts
            // them on request.
            var error = new BLLogicError(new TLogicError
            {
                code = "CANNOT_DISABLE_JACKPOT",
                parameters = new[] { new TLogicErrorParameter { name = "openedTables", value = "3" } }
            });

            // "3" is converted to 3L. A parameter the error does not carry yields the type's
            // default, here 0L, rather than an exception.
            Assert.Equal(3L, error.GetParameter<long>("openedTables"));
            Assert.Equal(0L, error.GetParameter<long>("activeTableGroups"));
            // The shared empty results are never loaded, and the list one holds an empty
            // collection rather than null.
            Assert.False(ListCallResult<string>.EmptyList.IsLoaded);
            Assert.Empty(ListCallResult<string>.EmptyList.Value);
            Assert.False(CallResult<string>.Empty.IsLoaded);
        }
    }
}
