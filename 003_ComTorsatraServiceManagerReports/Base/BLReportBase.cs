using System;
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// The base of the reports' rows: built from the server's transport of the row, known by its
    /// guid, with the caption and property order reports and cards show it with.
    /// </summary>
    [Serializable]
    public abstract class BLReportBase : BLBase, IReportObject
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

        /// <summary>
        /// The row's id on its server; null for a row not stored yet.
        /// </summary>
        [Browsable(false)]
        public BLGUID Guid { get; protected set; }

        [Browsable(false)]
        public string GuidString => Guid?.Value;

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
