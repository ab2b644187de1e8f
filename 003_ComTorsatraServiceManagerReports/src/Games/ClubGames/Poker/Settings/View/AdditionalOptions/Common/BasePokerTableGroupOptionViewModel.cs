/*
 * Shared base for poker table group option view models. It holds the messenger, sets the caption
 * from PokerTableGroupOptionNames, and tracks which other option types are currently checked. An
 * option is editable only while that list is empty and edit mode is off. OnOptionCheckedMessage
 * and OnOptionEnabledChanged combine this with whether the game type allows the option to set the
 * enabled state. Doc links are opened by sending the subclass's DocPage over the messenger.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common
{
    internal abstract class BasePokerTableGroupOptionViewModel : BaseOptionViewModel
    {
        protected readonly IMessenger messenger;
        private readonly List<PokerTableGroupOptionType> excludedOptionTypes;
        private bool isEditMode;
        private bool disabledByGameType;

        protected BasePokerTableGroupOptionViewModel(IMessenger messenger, PokerTableGroupOptionType optionType)
        {
            this.messenger = messenger;
            excludedOptionTypes = new List<PokerTableGroupOptionType>();
            // GetOptionName throws for a type with no caption, so constructing a subclass with
            // such a type fails.
            OptionCaption = PokerTableGroupOptionNames.GetOptionName(optionType);
        }

        public void SetEditMode(bool enabled = true)
        {
            isEditMode = enabled;
            if (enabled)
            {
                // Entering edit mode disables the option; turning edit mode off does not re-enable
                // it here.
                OptionEnabled = false;
            }
        }

        protected override void SaveInternal()
        {
        }

        protected override void Reset()
        {
        }

        private bool NoExcludedOptions => excludedOptionTypes.Count == 0;

        protected bool IsEditable => NoExcludedOptions && !isEditMode;

        protected override void OnOptionCheckedMessage(BaseOptionCheckedMessage message)
        {
            // The cast throws InvalidCastException if a checked message of any other
            // BaseOptionCheckedMessage type arrives.
            var optionType = ((BasePokerTableGroupSettingOptionEnableChangedMessage)message).OptionType;
            if (message.OptionChecked)
            {
                // The list acts as a set: a repeated check adds nothing, and unchecking an absent
                // type removes nothing.
                if (!excludedOptionTypes.Contains(optionType))
                {
                    excludedOptionTypes.Add(optionType);
                }
            }
            else
            {
                if (excludedOptionTypes.Contains(optionType))
                {
                    excludedOptionTypes.Remove(optionType);
                }
            }

            // One checked option in the list is enough to disable this one; once the list is empty
            // it is re-enabled, unless the game type disabled it.
            EnableOption(IsEditable && !disabledByGameType);
        }

        protected void OnOptionEnabledChanged(BaseOptionEnabledMessage obj)
        {
            // disabledByGameType is kept so a later OnOptionCheckedMessage keeps the option
            // disabled; a disabling message also unticks it.
            OptionEnabled = obj.IsEnabled && IsEditable;
            disabledByGameType = !obj.IsEnabled;
            if (!obj.IsEnabled)
            {
                OptionChecked = false;
            }
        }

        protected override void OnOpenDocLink()
        {
            messenger.Send(new OpenWebDocPageMessage(DocPage));
        }
    }
}
