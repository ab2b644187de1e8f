using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistrationProtection
{
    /// <summary>
    /// The late registration protection option of a tournament setting; other panels hear when it is checked.
    /// </summary>
    internal class LateRegistrationProtectionViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;

        public LateRegistrationProtectionViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.LateRegistrationProtection)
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
            messenger.Send(new LateRegistrationProtectionCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
        }

        protected override void Reset()
        {
        }
    }
}
