using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.Editor;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList
{
    /// <summary>
    /// Opens a message template from an editor that uses it, when the admin may edit templates.
    /// A new template is of the service's template type (none when it has none).
    /// </summary>
    internal class MessageTemplateNavigationService
    {
        private readonly IServer server;
        private readonly BLBaseGUID templateType;

        public MessageTemplateNavigationService(IServer server, BLBaseGUID templateType = null)
        {
            this.server = server;
            this.templateType = templateType;
            EditEnabled = PermissionsUtils.Check("Edit message template", server);
        }

        public bool EditEnabled { get; }

        /// <summary>
        /// Raised with the id and name of a template the editor kept; the template lists refresh with it.
        /// </summary>
        public event Action<BLEntityItem> Saved;

        /// <summary>
        /// Opens the template editor on the template with the id, or on a new template for a null id.
        /// </summary>
        public void Open(BLBaseGUID templateId)
        {
            new MessageTemplateWindow(CreateViewModel(templateId)).Show();
        }

        /// <summary>
        /// The editor's view model, not loaded yet (its window loads it); saving needs the permission.
        /// </summary>
        public MessageTemplateViewModel CreateViewModel(BLBaseGUID templateId)
        {
            var viewModel = new MessageTemplateViewModel(new MessageTemplateRepository(server), templateId, templateType)
            {
                SaveEnabled = EditEnabled,
                IsReadOnly = !EditEnabled
            };
            viewModel.TemplateSaved += template => Saved?.Invoke(new MessageTemplateItem(template));
            return viewModel;
        }
    }
}
