using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.BaseUI.Formatters
{
    /// <summary>
    /// A caption that depends on the servers a report shows, such as a column's display text.
    /// </summary>
    public interface IServersTextFormatter
    {
        /// <summary>
        /// The text; null when the formatter has none for these servers.
        /// </summary>
        string Format(IReadOnlyList<IServer> servers);
    }
}
