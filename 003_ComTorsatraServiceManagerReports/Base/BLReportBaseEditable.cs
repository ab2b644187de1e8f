using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// A row that is edited in its card and saved as its transport T, which the subclass builds
    /// (ConverToTransport) after checking its values (Verify).
    /// </summary>
    [Serializable]
    public abstract class BLReportBaseEditable<T> : BLReportBase, ITransportable<T>, ITransportable, IBizObjectVerificator
        where T : TIdentifiableTransportObject
    {
        protected BLReportBaseEditable()
        {
        }

        protected BLReportBaseEditable(IServer server)
            : base(server)
        {
        }

        protected BLReportBaseEditable(T transport, IServer server)
            : base(transport, server)
        {
        }

        /// <summary>
        /// The transport of the row's values, with its guid.
        /// </summary>
        public T CreateTransport()
        {
            var transport = ConverToTransport();
            transport.guid = BLHelper.PrepareGuid(Guid);
            return transport;
        }

        public object GetTransport()
        {
            return CreateTransport();
        }

        /// <summary>
        /// The problems that keep the values from being saved; empty for none.
        /// </summary>
        public virtual ICollection<string> Verify()
        {
            return new List<string>();
        }

        protected abstract T ConverToTransport();
    }
}
