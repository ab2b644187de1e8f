/*
 * Lets mutually exclusive table group options coordinate over a shared messenger. Checking or
 * unchecking an option sends a message carrying its option type, and every registered option
 * receives it. An option reacts through OnOptionCheckedMessage only when the sender's type is in
 * its own excluding list.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common.Messages;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common
{
    /// <summary>
    /// An option that tells the others when it is checked or unchecked, and is disabled while one of
    /// the options that exclude it is checked.
    /// </summary>
    internal abstract class BaseExclusivePokerTableGroupOptionViewModel : BasePokerTableGroupOptionViewModel
    {
        private readonly PokerTableGroupOptionType optionType;
        private readonly PokerTableGroupOptionType[] excludingOptionTypes;

        protected BaseExclusivePokerTableGroupOptionViewModel(IMessenger messenger, PokerTableGroupOptionType optionType,
            params PokerTableGroupOptionType[] excludingOptionTypes)
            : base(messenger, optionType)
        {
            this.optionType = optionType;
            this.excludingOptionTypes = excludingOptionTypes;
            messenger.Register<BasePokerTableGroupSettingOptionEnableChangedMessage>(this, OnOtherOptionChecked);
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            // The message goes out on uncheck as well as on check, so other options can be enabled
            // again, not only disabled.
            messenger.Send(new BasePokerTableGroupSettingOptionEnableChangedMessage(optionType, optionChecked));
        }

        private void OnOtherOptionChecked(BasePokerTableGroupSettingOptionEnableChangedMessage message)
        {
            // Example: an option built with excluding types A and B reacts only to messages from A
            // or B. It ignores all others, including its own, unless its own type is listed.
            if (excludingOptionTypes.Contains(message.OptionType))
            {
                OnOptionCheckedMessage(message);
            }
        }
    }
}
