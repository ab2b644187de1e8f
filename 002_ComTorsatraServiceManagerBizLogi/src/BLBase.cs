using System;
using System.ComponentModel;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// The base of every business object that reports, cards and actions show.
    /// </summary>
    [Serializable]
    public abstract class BLBase
    {
        protected BLBase()
        {
        }

        protected BLBase(IServer server)
        {
            Server = server;
        }

        /// <summary>
        /// The server the object was loaded from; not a column of reports and cards.
        /// </summary>
        [Browsable(false)]
        public IServer Server { get; }

        /// <summary>
        /// The object's id on its server; null for an object not stored yet.
        /// </summary>
        [Browsable(false)]
        public BLGUID Guid { get; protected set; }

        /// <summary>
        /// Whether the object is as loaded, changed, new or deleted on the server; deleted objects
        /// take no actions.
        /// </summary>
        [Browsable(false)]
        public ObjectStatus StatusState { get; protected set; }
    }
}
