using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Common.CheckOption
{
    /// <summary>
    /// An option of an editor: a check box with fields that count only while it is checked. A
    /// checked option saves its values, an unchecked one resets them; disabling or hiding an option
    /// unchecks it, though an editor may check a hidden one after (a stored setting's knockout opens
    /// checked without its licence).
    /// </summary>
    public abstract class BaseOptionViewModel : BaseValidateViewModel, IOptionViewModel
    {
        private string optionCaption;
        private string disabledOptionTooltip;
        private bool optionChecked;
        private bool optionEnabled;
        private bool optionVisible;
        private bool optionRequired;

        protected BaseOptionViewModel()
        {
            CheckOptionCommand = new DelegateCommand(OnCheckOption);
            UnCheckOptionCommand = new DelegateCommand(OnUnCheckOption);
            OpenDocLinkCommand = new DelegateCommand(OnOpenDocLink);

            OptionChecked = false;
            OptionEnabled = true;
            OptionVisible = true;
        }

        public ICommand CheckOptionCommand { get; }

        public ICommand UnCheckOptionCommand { get; }

        public ICommand OpenDocLinkCommand { get; }

        public string OptionCaption
        {
            get => optionCaption;
            set => SetPropertyValue(ref optionCaption, value);
        }

        public string DisabledOptionTooltip
        {
            get => disabledOptionTooltip;
            set => SetPropertyValue(ref disabledOptionTooltip, value);
        }

        public bool OptionChecked
        {
            get => optionChecked;
            set => SetPropertyValue(ref optionChecked, value);
        }

        public bool OptionVisible
        {
            get => optionVisible;
            set => SetPropertyValue(ref optionVisible, value);
        }

        public bool OptionEnabled
        {
            get => optionEnabled;
            set => SetPropertyValue(ref optionEnabled, value);
        }

        public bool OptionRequired
        {
            get => optionRequired;
            set => SetPropertyValue(ref optionRequired, value);
        }

        /// <summary>
        /// The documentation page of the option; none unless the option has one.
        /// </summary>
        protected virtual WebDocPage DocPage => null;

        /// <summary>
        /// Writes the option's values; runs on saving a checked option.
        /// </summary>
        protected abstract void SaveInternal();

        /// <summary>
        /// Clears the option's values; runs on saving an unchecked option.
        /// </summary>
        protected abstract void Reset();

        /// <summary>
        /// Saves a checked option's values, or resets those of an unchecked one.
        /// </summary>
        public void Save()
        {
            if (OptionChecked)
            {
                SaveInternal();
            }
            else
            {
                Reset();
            }
        }

        /// <summary>
        /// Runs after the check box was checked or unchecked.
        /// </summary>
        protected virtual void OnCheckOption(bool optionChecked)
        {
        }

        protected virtual void OnOpenDocLink()
        {
        }

        /// <summary>
        /// Another option that excludes this one was checked (this one is disabled) or unchecked
        /// (enabled again).
        /// </summary>
        protected virtual void OnOptionCheckedMessage(BaseOptionCheckedMessage message)
        {
            EnableOption(!message.OptionChecked);
        }

        /// <summary>
        /// A disabled option cannot stay checked.
        /// </summary>
        protected void EnableOption(bool enabled)
        {
            OptionEnabled = enabled;
            if (!enabled)
            {
                OptionChecked = false;
            }
        }

        /// <summary>
        /// A hidden option cannot stay checked.
        /// </summary>
        protected void Show(bool visible)
        {
            OptionVisible = visible;
            if (!visible)
            {
                OptionChecked = false;
            }
        }

        /// <summary>
        /// A required option is checked and stays so (the view offers no unchecking while
        /// OptionRequired); no longer required, it stays as it is.
        /// </summary>
        protected void EnableRequiredOption(bool required)
        {
            OptionRequired = required;
            if (required)
            {
                OptionChecked = true;
            }
        }

        /// <summary>
        /// A checked option checks its properties; an unchecked one only whether it may stay
        /// unchecked (its OptionChecked property).
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (OptionChecked)
            {
                return ValidatePropertyCheckedOption(propertyName);
            }

            return propertyName == nameof(OptionChecked) ? ValidateUncheckedOption() : Enumerable.Empty<ValidationError>();
        }

        /// <summary>
        /// The errors of a property while the option is checked.
        /// </summary>
        protected virtual IEnumerable<ValidationError> ValidatePropertyCheckedOption(string propertyName)
        {
            yield break;
        }

        /// <summary>
        /// The errors of leaving the option unchecked.
        /// </summary>
        protected virtual IEnumerable<ValidationError> ValidateUncheckedOption()
        {
            yield break;
        }

        private void OnCheckOption()
        {
            OnCheckOption(OptionChecked);
        }

        private void OnUnCheckOption()
        {
            OptionChecked = false;
            OnCheckOption(OptionChecked);
        }
    }
}
