using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistrationProtection;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistration
{
    /// <summary>
    /// The late registration option of a tournament setting and its kind (regular, or with protection
    /// while the protection option is checked); other panels hear the kind when it is checked or changes.
    /// </summary>
    internal class LateRegistrationViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;
        private BLBaseGUID lateRegistrationType;

        public LateRegistrationViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.LateRegistration)
        {
            this.messenger = messenger;
            messenger.Register<LateRegistrationProtectionCheckedMessage>(this, OnProtectionChecked);
        }

        public BLBaseGUID LateRegistrationType
        {
            get => lateRegistrationType;
            set
            {
                if (SetPropertyValue(ref lateRegistrationType, value) && OptionChecked)
                {
                    messenger.Send(new LateRegistrationTypeChangedMessage(value, OptionChecked));
                }
            }
        }

        /// <summary>
        /// Checked, the option starts as a regular late registration.
        /// </summary>
        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);
            LateRegistrationType = bean.LateRegistrationTypes.Regular;
        }

        public override void SetDefault()
        {
            OptionChecked = false;
        }

        /// <summary>
        /// The setting has late registration while it has a kind of it.
        /// </summary>
        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.LateRegistrationType != null;
        }

        protected override void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
            LateRegistrationType = tournamentSetting.LateRegistrationType;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new LateRegistrationTypeChangedMessage(LateRegistrationType, optionChecked));
        }

        protected override void SaveInternal()
        {
            tournamentSetting.LateRegistrationType = LateRegistrationType;
        }

        protected override void Reset()
        {
            tournamentSetting.LateRegistrationType = null;
        }

        private void OnProtectionChecked(LateRegistrationProtectionCheckedMessage message)
        {
            LateRegistrationType = message.OptionChecked ? bean.LateRegistrationTypes.WithProtection : bean.LateRegistrationTypes.Regular;
        }
    }
}
