using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.ReportsBase.Permissions
{
    /// <summary>
    /// The permissions that allow something, e.g. a view and an edit permission; any one of them
    /// does. With none, nothing needs a permission.
    /// </summary>
    public class PermissionsInfo
    {
        public PermissionsInfo(params string[] names)
        {
            Names = (names ?? new string[0]).Where(name => !string.IsNullOrEmpty(name)).ToList();
        }

        public IReadOnlyList<string> Names { get; }
    }
}
