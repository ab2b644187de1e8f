using System;
using System.Collections.Generic;
using System.Globalization;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The session of the administrator logged in to a server, as reports and cards format and
    /// show its data.
    /// </summary>
    public class SessionEnvironment : ISessionEnvironment
    {
        private readonly IServer server;

        public SessionEnvironment(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// The formats of a server's data (its money by the codes of its wallets), which the
        /// reports part gives from the server's session data; null for a server without them.
        /// </summary>
        public static Func<IServer, IFormatProvider> ServerFormatProviders { get; set; }

        /// <summary>
        /// The server's formats, or the current culture's for a server without them.
        /// </summary>
        public IFormatProvider FormatProvider => ServerFormatProviders?.Invoke(server) ?? CultureInfo.CurrentCulture;

        /// <summary>
        /// Orders the keys of summed money (e.g. currencies) by their text.
        /// </summary>
        public IComparer<ISummableValueKey> MoneyComparer { get; } =
            Comparer<ISummableValueKey>.Create((x, y) => string.CompareOrdinal(x?.ToString(), y?.ToString()));

        public bool EnableCopyAndExportData => true;

        /// <summary>
        /// The server must be a ServerConnect; any other IServer throws InvalidCastException.
        /// </summary>
        public bool FacesAdminLoggedIn => ((ServerConnect)server).Admin.IsFacesAdmin;
    }
}
