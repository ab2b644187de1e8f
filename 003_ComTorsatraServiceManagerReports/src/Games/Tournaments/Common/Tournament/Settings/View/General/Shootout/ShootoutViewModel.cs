using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Shootout
{
    /// <summary>
    /// The shootout option of a tournament setting (each table plays down to one player);
    /// other panels hear when it is checked.
    /// </summary>
    internal class ShootoutViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;

        public ShootoutViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.Shootout)
        {
            this.messenger = messenger;
        }

        public override void SetDefault()
        {
            OptionChecked = false;
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.Shootout;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new ShootoutCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
            tournamentSetting.Shootout = true;
        }

        protected override void Reset()
        {
            tournamentSetting.Shootout = false;
        }
    }
}
