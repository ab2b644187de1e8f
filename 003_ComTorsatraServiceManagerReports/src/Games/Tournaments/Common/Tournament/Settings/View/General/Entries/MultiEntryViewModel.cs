using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Entries
{
    /// <summary>
    /// The multi-entry option of a tournament setting: on, a player may enter more than once (the setting is
    /// not single entry); other panels hear when it is checked.
    /// </summary>
    internal class MultiEntryViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;

        public MultiEntryViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.MultiEntry)
        {
            this.messenger = messenger;
        }

        public override void SetDefault()
        {
            OptionChecked = false;
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.MultiEntry;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new MultiEntryCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
            tournamentSetting.MultiEntry = true;
            tournamentSetting.SingleEntry = false;
        }

        /// <summary>
        /// Runs before a checked entry option saves, which then takes single entry off again.
        /// </summary>
        protected override void Reset()
        {
            tournamentSetting.MultiEntry = false;
            tournamentSetting.SetSingleEntry();
        }
    }
}
