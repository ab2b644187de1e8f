using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistration;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistrationProtection
{
    /// <summary>
    /// The late registration protection option of a tournament setting: enabled while late
    /// registration is checked, and checked while its kind is the one with protection; the late
    /// registration panel hears when it is checked and keeps the kind.
    /// </summary>
    internal class LateRegistrationProtectionViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;

        public LateRegistrationProtectionViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.LateRegistrationProtection)
        {
            this.messenger = messenger;
            messenger.Register<LateRegistrationTypeChangedMessage>(this, OnLateRegistrationTypeChanged);
        }

        /// <summary>
        /// Off until late registration is checked.
        /// </summary>
        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);
            EnableOption(false);
        }

        public override void SetDefault()
        {
            OptionChecked = false;
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return bean.LateRegistrationTypes.WithProtection?.Equals(tournamentSetting.LateRegistrationType) == true;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new LateRegistrationProtectionCheckedMessage(optionChecked));
        }

        /// <summary>
        /// The late registration panel writes the kind.
        /// </summary>
        protected override void SaveInternal()
        {
        }

        protected override void Reset()
        {
        }

        private void OnLateRegistrationTypeChanged(LateRegistrationTypeChangedMessage message)
        {
            EnableOption(message.OptionChecked);
            OptionChecked = message.OptionChecked && bean.LateRegistrationTypes.WithProtection?.Equals(message.LateRegistrationType) == true;
        }
    }
}
