using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.Editor
{
    /// <summary>
    /// Edits one message template: its name, subject and text. A null id makes a new template of
    /// the given type; the load reads the template, the save keeps it and tells TemplateSaved.
    /// </summary>
    internal class MessageTemplateViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
    {
        private readonly MessageTemplateRepository repository;
        private readonly BLBaseGUID templateId;
        private readonly BLBaseGUID templateType;
        private BLMessageTemplate template;
        private string name;
        private string subject;
        private string text;

        public MessageTemplateViewModel(MessageTemplateRepository repository, BLBaseGUID templateId, BLBaseGUID templateType)
        {
            this.repository = repository;
            this.templateId = templateId;
            this.templateType = templateType;
            Caption = templateId == null ? "New message template" : "Message template";
        }

        /// <summary>
        /// Raised with the kept template after a save the server took.
        /// </summary>
        public event Action<BLMessageTemplate> TemplateSaved;

        public string Caption { get; }

        public string Name
        {
            get => name;
            set => SetPropertyValue(ref name, value);
        }

        public string Subject
        {
            get => subject;
            set => SetPropertyValue(ref subject, value);
        }

        public string Text
        {
            get => text;
            set => SetPropertyValue(ref text, value);
        }

        /// <summary>
        /// Reads the template of the id, or starts a new one; a template the server does not give throws.
        /// </summary>
        public async Task Load()
        {
            IsLoading = true;
            try
            {
                template = templateId == null
                    ? new BLMessageTemplate(templateType)
                    : (await repository.Get(templateId)).Value ?? throw new TorsatraException($"The message template {templateId} is not found");
                Name = template.Name;
                Subject = template.Subject;
                Text = template.Text;
            }
            finally
            {
                IsLoading = false;
            }
        }

        protected override async Task Save()
        {
            template.Name = Name;
            template.Subject = Subject;
            template.Text = Text;
            var saved = await repository.Save(template);
            if (saved.IsLoaded)
            {
                template = saved.Value;
                TemplateSaved?.Invoke(saved.Value);
            }

            OnSave(saved.IsLoaded);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Name) && string.IsNullOrWhiteSpace(Name))
            {
                yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY);
            }
        }
    }
}
