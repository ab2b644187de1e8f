using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// A login that the server refused, or that did not reach it.
    /// </summary>
    public class LoginException : TorsatraException
    {
        /// <summary>
        /// The logic error of a login that the server refused because it does not accept the
        /// client's version.
        /// </summary>
        public const string INCOMPATIBLE_VERSION = "INCOMPATIBLE_VERSION";

        public LoginException(ServerConnect server, IReadOnlyList<BLLogicError> logicErrors)
            : base(logicErrors.Count == 0
                       ? $"The server at {server.Url} did not answer the login."
                       : $"The server at {server.Url} refused the login: {string.Join(", ", logicErrors.Select(e => e.Code))}.")
        {
            Server = server;
            LogicErrors = logicErrors;
        }

        /// <summary>
        /// The connection the login was tried on.
        /// </summary>
        public ServerConnect Server { get; }

        /// <summary>
        /// The server's reasons; empty when the login did not reach it.
        /// </summary>
        public IReadOnlyList<BLLogicError> LogicErrors { get; }
    }
}
