/*
 * Lets the user pick a message template from a list and opens the template editor through the
 * navigation service to add, edit or view one. The constructor subscribes to the service's Saved
 * event, so saves made in the editor update this list.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList
{
    /// <summary>
    /// A choice of a message template; one must be chosen unless AllowNullItem is set.
    /// </summary>
    internal class MessageTemplatesViewModel : GuidSingleSelectionViewModel<GuidItemViewModel>
    {
        private readonly MessageTemplateNavigationService navigationService;

        public MessageTemplatesViewModel(MessageTemplateNavigationService navigationService)
        {
            this.navigationService = navigationService;
            // The create, edit and view buttons all follow the service's EditEnabled flag.
            CreateEnabled = navigationService.EditEnabled;
            EditEnabled = navigationService.EditEnabled;
            ViewEnabled = navigationService.EditEnabled;
            // The handler is added here and never removed, which ties this list to the service's
            // saves for as long as both exist.
            navigationService.Saved += OnSaved;
        }

        public bool AllowNullItem { get; set; }

        protected override void OnAdd()
        {
            // A null key asks the editor for a new template.
            navigationService.Open(null);
        }

        protected override void OnEdit(GuidItemViewModel item)
        {
            navigationService.Open(item.Key);
        }

        protected override void OnView(GuidItemViewModel item)
        {
            // Viewing opens the editor the same way as editing, with the item's key.
            navigationService.Open(item.Key);
        }

        /// <summary>
        /// A kept template is shown under its new name, or added and chosen when it is new.
        /// </summary>
        private void OnSaved(BLEntityItem template)
        {
            // UpdateItem returns null when no item has this Guid, which marks the template as new.
            if (UpdateItem(template.Guid, template.Name) == null)
            {
                AddNewItem(new GuidItemViewModel(template.Guid, template.Name), true);
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only SelectedItem is checked, and null passes when AllowNullItem is set.
            if (propertyName == nameof(SelectedItem) && SelectedItem == null && !AllowNullItem)
            {
                yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY);
            }
        }
    }
}
