using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Follows the named links of report rows, e.g. "CONTESTS_LINK".
    /// </summary>
    public interface ILinksManager
    {
        void Goto(IReadOnlyList<BLBase> objects, string linkKey);
    }
}
