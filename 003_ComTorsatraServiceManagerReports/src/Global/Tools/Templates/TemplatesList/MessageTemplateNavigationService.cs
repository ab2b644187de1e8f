using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList
{
    /// <summary>
    /// Opens a message template from an editor that uses it, when the admin may edit templates.
    /// </summary>
    internal class MessageTemplateNavigationService
    {
        public MessageTemplateNavigationService(IServer server)
        {
            EditEnabled = PermissionsUtils.Check("Edit message template", server);
        }

        public bool EditEnabled { get; }

        /// <summary>
        /// Asked to open the template with the id; the template editor answers it.
        /// </summary>
        public event Action<BLBaseGUID> OpenRequested;

        public void Open(BLBaseGUID templateId)
        {
            OpenRequested?.Invoke(templateId);
        }
    }
}
