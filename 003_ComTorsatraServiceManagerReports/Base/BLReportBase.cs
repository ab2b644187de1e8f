using System;
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// The base of the reports' rows: built from the server's transport of the row, known by its
    /// guid, with the caption and property order reports and cards show it with.
    /// </summary>
    [Serializable]
    public abstract class BLReportBase : BLBase, IReportObject, IExplorable
    {
        protected BLReportBase()
        {
        }

        protected BLReportBase(IServer server)
            : base(server)
        {
        }

        protected BLReportBase(TIdentifiableTransportObject transport, IServer server)
            : base(server)
        {
            Guid = transport.guid?.value == null ? null : new BLGUID(server, transport.guid);
        }

        [Browsable(false)]
        public string GuidString => Guid?.Value;

        /// <summary>
        /// The constants of the row's server.
        /// </summary>
        protected BLConstants Constants => SessionDataCache.Instance[Server].Constants;

        /// <summary>
        /// The session data of the row's server.
        /// </summary>
        protected BLSessionData SessionData => SessionDataCache.Instance[Server];

        /// <summary>
        /// The dictionaries of the row's server.
        /// </summary>
        protected ServerDictionaries ServerDictionaries => SessionDataCache.Instance[Server].Dictionaries;

        /// <summary>
        /// The property whose link a row opens its explorer by; empty for none.
        /// </summary>
        [Browsable(false)]
        public virtual string DefaultExplorer => string.Empty;

        public abstract string GetCaption();

        public virtual string[] GetCommonTopProperties()
        {
            return new string[0];
        }

        public virtual string[] GetOrderProperties()
        {
            return new string[0];
        }

        public virtual string[] GetCommonBottomProperties()
        {
            return new string[0];
        }

        /// <summary>
        /// Takes the changed values the server sent for the row; a row that shows none of them
        /// leaves this as it is.
        /// </summary>
        public virtual void UpdateProperties(TIdentifiableTransportObject transport)
        {
        }
    }
}
