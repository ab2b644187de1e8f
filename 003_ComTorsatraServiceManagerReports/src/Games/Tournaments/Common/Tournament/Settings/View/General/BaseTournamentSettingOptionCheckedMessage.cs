/*
 * Describes a checked or unchecked option as a message, and records which tournament-setting
 * option it refers to; only subclasses can create one.
 */
using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General
{
    internal class BaseTournamentSettingOptionCheckedMessage : BaseOptionCheckedMessage
    {
        protected BaseTournamentSettingOptionCheckedMessage(TounamentSettingOptionType optionType, bool optionChecked) 
            : base(optionChecked)
        {
            OptionType = optionType;
        }

        public TounamentSettingOptionType OptionType { get; }
    }
}
