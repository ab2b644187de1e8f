using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistration
{
    /// <summary>
    /// The late registration option of a tournament setting; other panels hear when it is checked.
    /// </summary>
    internal class LateRegistrationViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;

        public LateRegistrationViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.LateRegistration)
        {
            this.messenger = messenger;
        }

        public override void SetDefault()
        {
            OptionChecked = false;
        }

        /// <summary>
        /// The setting keeps no values of the option, so it starts unchecked.
        /// </summary>
        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return false;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new LateRegistrationCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
        }

        protected override void Reset()
        {
        }
    }
}
