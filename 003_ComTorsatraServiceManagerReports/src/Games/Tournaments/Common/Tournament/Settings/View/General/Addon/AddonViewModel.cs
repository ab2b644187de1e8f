using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Addon
{
    /// <summary>
    /// The add-on option of a tournament setting: its prize part, fee and chips; other panels hear
    /// when it is checked.
    /// </summary>
    internal class AddonViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;
        private decimal addonPrizeFee;
        private decimal addonFee;
        private decimal addonChips;

        public AddonViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.Addon)
        {
            this.messenger = messenger;
        }

        public decimal AddonPrizeFee
        {
            get => addonPrizeFee;
            set => SetPropertyValue(ref addonPrizeFee, value);
        }

        public decimal AddonFee
        {
            get => addonFee;
            set => SetPropertyValue(ref addonFee, value);
        }

        public decimal AddonChips
        {
            get => addonChips;
            set => SetPropertyValue(ref addonChips, value);
        }

        public override void SetDefault()
        {
            OptionChecked = false;
        }

        /// <summary>
        /// The setting has an add-on while an add-on gives chips.
        /// </summary>
        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.AddonChips != decimal.Zero;
        }

        protected override void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
            AddonPrizeFee = tournamentSetting.AddonPrizeFee;
            AddonFee = tournamentSetting.AddonFee;
            AddonChips = tournamentSetting.AddonChips;
        }

        /// <summary>
        /// A stored add-on does not turn rebuys on as its click does: the setting has its rebuys as stored.
        /// </summary>
        protected override void TellStoredChecked()
        {
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new AddonCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
            tournamentSetting.AddonPrizeFee = AddonPrizeFee;
            tournamentSetting.AddonFee = AddonFee;
            tournamentSetting.AddonChips = AddonChips;
        }

        protected override void Reset()
        {
            tournamentSetting.AddonPrizeFee = decimal.Zero;
            tournamentSetting.AddonFee = decimal.Zero;
            tournamentSetting.AddonChips = decimal.Zero;
        }
    }
}
