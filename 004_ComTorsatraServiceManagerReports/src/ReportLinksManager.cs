using System;
using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The links of the explorers by their keys; the registrators register what each key opens.
    /// </summary>
    public class ReportLinksManager : ILinksManager
    {
        private readonly Dictionary<string, Action<IReadOnlyList<BLBase>>> links = new Dictionary<string, Action<IReadOnlyList<BLBase>>>();

        public static ReportLinksManager Instance { get; } = new ReportLinksManager();

        /// <summary>
        /// A key may be registered once; a duplicate throws.
        /// </summary>
        public void RegisterLink(string linkKey, Action<IReadOnlyList<BLBase>> open)
        {
            links.Add(linkKey, open);
        }

        /// <summary>
        /// An unregistered key throws.
        /// </summary>
        public void Goto(IReadOnlyList<BLBase> objects, string linkKey)
        {
            if (!links.TryGetValue(linkKey, out Action<IReadOnlyList<BLBase>> open))
            {
                throw new TorsatraException($"No link is registered for {linkKey}");
            }

            open(objects);
        }
    }
}
