using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// What the editors of one server need at hand: its session data and constants, its format
    /// provider and dictionaries, its licensed features and its documentation site.
    /// </summary>
    public class SessionContext
    {
        public SessionContext(IServer server)
        {
            Server = server ?? throw new ArgumentNullException(nameof(server));
            SessionData = SessionDataCache.Instance[server];
            WebDocPageUrl = new WebDocPageUrl(server.Url);
        }

        public IServer Server { get; }

        public BLSessionData SessionData { get; }

        public BLConstants Constants => SessionData.Constants;

        public ServerFormatProvider ServerFormatProvider => SessionData.ServerFormatProvider;

        public ServerDictionaries Dictionaries => SessionData.Dictionaries;

        /// <summary>
        /// The keys of the server's licensed features, as FeatureManager holds them.
        /// </summary>
        public ICollection<Enum> Features => FeatureManager.Instance.GetServerFeatures(Server);

        public WebDocPageUrl WebDocPageUrl { get; }
    }
}
