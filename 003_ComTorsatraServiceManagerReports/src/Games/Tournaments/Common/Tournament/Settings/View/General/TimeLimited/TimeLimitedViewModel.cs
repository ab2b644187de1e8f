/*
 * Ties a tournament setting's time-limited flag to a checkbox: the flag decides whether the option
 * starts checked, each change of the check is sent on the messenger, and saving or resetting sets
 * the flag true or false.
 */
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.TimeLimited
{
    /// <summary>
    /// The time-limited option of a tournament setting (the tournament ends at a set time);
    /// other panels hear when it is checked.
    /// </summary>
    internal class TimeLimitedViewModel : BaseTournamentSettingOptionViewModel
    {
        /// <summary>
        /// Carries the checked message to whatever listens on the same messenger.
        /// </summary>
        private readonly IMessenger messenger;

        public TimeLimitedViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.TimeLimited)
        {
            this.messenger = messenger;
        }

        public override void SetDefault()
        {
            // A new setting starts without a time limit.
            OptionChecked = false;
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.TimeLimited;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new TimeLimitedOptionCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
            // Only ever sets the flag to true; clearing it is left to Reset.
            tournamentSetting.TimeLimited = true;
        }

        protected override void Reset()
        {
            tournamentSetting.TimeLimited = false;
        }
    }
}
