using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Entries
{
    /// <summary>
    /// The re-entry option of a tournament setting: on, a player may enter more than once (the setting is
    /// not single entry); other panels hear when it is checked.
    /// </summary>
    internal class ReEntryViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;

        public ReEntryViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.ReEntry)
        {
            this.messenger = messenger;
        }

        public override void SetDefault()
        {
            OptionChecked = false;
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.ReEntry;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new ReEntryCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
            tournamentSetting.ReEntry = true;
            tournamentSetting.SingleEntry = false;
        }

        /// <summary>
        /// Runs before a checked entry option saves, which then takes single entry off again.
        /// </summary>
        protected override void Reset()
        {
            tournamentSetting.ReEntry = false;
            tournamentSetting.SetSingleEntry();
        }
    }
}
