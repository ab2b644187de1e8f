using System;
using System.ComponentModel;

using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// The base of every report filter.
    /// </summary>
    [Serializable]
    public abstract class BLBaseFilter
    {
        /// <summary>
        /// The server the filter's report is loaded from; null for a filter that names none.
        /// </summary>
        [Browsable(false)]
        public virtual IServer Server => null;
    }
}
