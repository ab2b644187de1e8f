using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common.Messages
{
    /// <summary>
    /// Sent when a table group option that excludes others is checked or unchecked.
    /// </summary>
    internal class BasePokerTableGroupSettingOptionEnableChangedMessage : BaseOptionCheckedMessage
    {
        public BasePokerTableGroupSettingOptionEnableChangedMessage(PokerTableGroupOptionType optionType, bool optionChecked)
            : base(optionChecked)
        {
            OptionType = optionType;
        }

        public PokerTableGroupOptionType OptionType { get; }
    }

    /// <summary>
    /// The bad beat jackpot option was checked or unchecked.
    /// </summary>
    internal class BadBeatJackpotOptionCheckedMessage : BasePokerTableGroupSettingOptionEnableChangedMessage
    {
        public BadBeatJackpotOptionCheckedMessage(bool optionChecked)
            : base(PokerTableGroupOptionType.BBJ, optionChecked)
        {
        }
    }
}
