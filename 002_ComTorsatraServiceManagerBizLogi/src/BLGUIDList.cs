using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// A list of object ids, e.g. the root objects an explorer is opened for or the ids a
    /// drill-down filter narrows to.
    /// </summary>
    public class BLGUIDList : List<BLBaseGUID>
    {
        public BLGUIDList()
        {
        }

        public BLGUIDList(IEnumerable<BLBaseGUID> guids)
            : base(guids)
        {
        }
    }
}
