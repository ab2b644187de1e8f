using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

namespace Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink
{
    /// <summary>
    /// An affiliate shown by login; as a link it opens the affiliate explorer for him.
    /// </summary>
    [Serializable]
    public class AffiliateExplorerLink : ExplorerLink
    {
        public AffiliateExplorerLink(BLWebmaster webmaster, string name)
            : base(webmaster?.Guid, name, true)
        {
        }
    }
}
