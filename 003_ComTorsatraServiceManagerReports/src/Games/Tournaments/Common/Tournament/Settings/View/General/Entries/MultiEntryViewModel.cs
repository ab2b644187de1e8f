using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Entries
{
    /// <summary>
    /// The multi-entry option of a tournament setting; other panels hear when it is checked.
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

        /// <summary>
        /// The setting keeps no values of the option, so it starts unchecked.
        /// </summary>
        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return false;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new MultiEntryCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
        }

        protected override void Reset()
        {
        }
    }
}
