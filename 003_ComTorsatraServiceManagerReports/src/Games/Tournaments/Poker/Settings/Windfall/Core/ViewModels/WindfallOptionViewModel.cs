using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// Windfall option abstract view-model.
    /// Contains common logic and data.
    /// </summary>
    internal abstract class WindfallOptionViewModel : BaseValidateViewModel, IOptionViewModel
    {
        protected PokerWindfallSettingsBean bean;

        private string disabledOptionTooltip;
        private string optionCaption;
        private bool optionChecked;
        private bool optionEnabled;
        private bool optionRequired;
        private bool optionVisible;
        protected PokerWindfallSetting windfallSetting;
        private bool enableOptionByGameType;

        /// <summary>
        /// Link to the option documentation page.
        /// </summary>
        protected abstract WebDocPage DocPage { get; }

        /// <summary>
        /// Calculates the check state of the option.
        /// </summary>
        /// <param name="windfallSetting">windfall settings container</param>
        /// <returns>
        /// <see langword="true"/> - option is checked;
        /// <see langword="false"/> - otherwise.
        /// </returns>
        /// <remarks>For initialization.</remarks>
        protected abstract bool CalcCheckOption(PokerWindfallSetting windfallSetting);

        /// <summary>
        /// Save data to save it.
        /// </summary>
        /// <param name="windfallSetting">data container</param>
        protected abstract void SaveInternal(PokerWindfallSetting windfallSetting);

        /// <summary>
        /// Cancel changes.
        /// </summary>
        /// <param name="windfallSetting">settings container</param>
        protected abstract void Reset(PokerWindfallSetting windfallSetting);

        protected WindfallOptionViewModel(WindfallOptionType optionType)
        {
            CheckOptionCommand = new DelegateCommand(OnCheckOption);
            UnCheckOptionCommand = new DelegateCommand(OnUnCheckOption);
            OpenDocLinkCommand = new DelegateCommand(OnOpenDocLink);

            // New options start unchecked, enabled and visible, and they may be enabled by game
            // type until an OptionEnabledMessage says otherwise.
            OptionChecked = false;
            OptionEnabled = true;
            OptionVisible = true;

            OptionCaption = WindfallOptionNames.GetOptionName(optionType);

            enableOptionByGameType = true;
        }

        public ICommand CheckOptionCommand { get; }

        public ICommand OpenDocLinkCommand { get; }

        public ICommand UnCheckOptionCommand { get; }

        /// <summary>
        /// Name of the option.
        /// </summary>
        public string OptionCaption
        {
            get => optionCaption;
            set => SetPropertyValue(ref optionCaption, value);
        }

        /// <summary>
        /// Help text for the disabled option.
        /// To display in the tooltip.
        /// </summary>
        public string DisabledOptionTooltip
        {
            get => disabledOptionTooltip;
            set => SetPropertyValue(ref disabledOptionTooltip, value);
        }

        /// <summary>
        /// Check status of the option.
        /// </summary>
        public bool OptionChecked
        {
            get => optionChecked;
            set => SetPropertyValue(ref optionChecked, value);
        }

        /// <summary>
        /// Option is visible.
        /// </summary>
        public bool OptionVisible
        {
            get => optionVisible;
            set => SetPropertyValue(ref optionVisible, value);
        }

        /// <summary>
        /// Option UI element is enabled.
        /// </summary>
        public bool OptionEnabled
        {
            get => optionEnabled;
            set => SetPropertyValue(ref optionEnabled, value);
        }

        /// <summary>
        /// Option is required this one is embedded and could not be changed by user.
        /// </summary>
        public bool OptionRequired
        {
            get => optionRequired;
            set => SetPropertyValue(ref optionRequired, value);
        }

        /// <summary>
        /// Init option according to windfall bean.
        /// </summary>
        /// <param name="bean">data to init option with</param>
        public void Init(PokerWindfallSettingsBean bean)
        {
            // Only the bean is stored; subclasses that need setup from the bean must do it
            // somewhere else, because this method is not virtual.
            this.bean = bean;
        }

        /// <summary>
        /// Show/Hide option.
        /// When hidden check status is cleared.
        /// </summary>
        protected void Show(bool visible)
        {
            if (visible)
            {
                OptionVisible = true;
            }
            else
            {
                OptionVisible = false;
                // Hiding an option also unchecks it, so Save then calls Reset and a hidden option
                // leaves no stored value.
                OptionChecked = false;
            }
        }

        /// <summary>
        /// Open documentation page.
        /// </summary>
        private void OnOpenDocLink()
        {
            DocPage.Open(bean.WebDocPageUrl);
        }

        /// <summary>
        /// Uncheck option.
        /// </summary>
        private void OnUnCheckOption()
        {
            // The command clears the flag first and then runs the shared check logic, so
            // subclasses see false in OnCheckOption.
            OptionChecked = false;
            OnCheckOption();
        }

        /// <summary>
        /// Check option.
        /// </summary>
        private void OnCheckOption()
        {
            OnCheckOption(OptionChecked);
        }

        /// <summary>
        /// Save data to settings container.
        /// </summary>
        /// <param name="windfallSetting">windfall settings about to save into</param>
        public void Save(PokerWindfallSetting windfallSetting)
        {
            if (OptionChecked)
            {
                // A checked option writes its values; an unchecked one clears them through Reset,
                // so the stored settings always match the checkbox.
                SaveInternal(windfallSetting);
            }
            else
            {
                Reset(windfallSetting);
            }
        }

        /// <summary>
        /// Load to the UI from bean.
        /// </summary>
        /// <param name="windfallSetting">bean with settings</param>
        /// <remarks>Editing mode.</remarks>
        public void SetSettings(PokerWindfallSetting windfallSetting)
        {
            this.windfallSetting = windfallSetting;
            // The checked state comes from the stored data, and the option's fields are loaded
            // only when it is checked; unchecked options keep their current or default values.
            OptionChecked = CalcCheckOption(windfallSetting);
            if (OptionChecked)
            {
                InitCheckedOption(windfallSetting);
            }
        }

        /// <summary>
        /// Specific check logic.
        /// It should be overridden in descendant.
        /// </summary>
        /// <param name="optionChecked">option checked</param>
        protected virtual void OnCheckOption(bool optionChecked)
        {
        }

        /// <summary>
        /// Enable/Disable option element.
        /// When disabled check status could not be <see langword="true"/>.
        /// </summary>
        /// <param name="enabled">option enabled or not</param>
        protected void EnableOption(bool enabled)
        {
            OptionEnabled = enabled;
            if (!enabled)
            {
                // A disabled option cannot stay checked, and Save then resets it.
                OptionChecked = false;
            }
        }

        /// <inheritdoc />
        public override bool Validate()
        {
            // An unchecked option is always valid, so its field errors do not block saving.
            return !OptionChecked || base.Validate();
        }

        protected void OnOptionEnabledMessage(OptionEnabledMessage message)
        {
            // The game-type flag is stored so that later option-checked messages do not enable an
            // option that the game type disabled.
            enableOptionByGameType = message.IsOptionEnabled;
            EnableOption(enableOptionByGameType);
        }

        protected void OnOptionCheckedMessage(WindfallOptionCheckedMessage message)
        {
            // Another option being checked disables this one; it is enabled again only when that
            // option is unchecked and the game type allows it.
            EnableOption(!message.OptionChecked && enableOptionByGameType);
        }

        /// <summary>
        /// Init checked option data according to saved settings.
        /// </summary>
        /// <param name="windfallSetting">windfall settings</param>
        protected virtual void InitCheckedOption(PokerWindfallSetting windfallSetting)
        {
        }
    }
}
