/*
 * Links the deal making checkbox to the setting's DealMakingSettings.Enabled flag and sends every
 * change of the check through the messenger as a DealMakingCheckedMessage. SaveInternal switches
 * the flag on and Reset switches it off, so the stored value follows whichever of the two the base
 * save calls.
 */
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.DealMaking
{
    /// <summary>
    /// The deal making option of a tournament setting (whether players may make a deal); other panels
    /// hear when it is checked.
    /// </summary>
    internal class DealMakingViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;

        public DealMakingViewModel(IMessenger messenger)
            : base(TounamentSettingOptionType.DealMaking)
        {
            this.messenger = messenger;
        }

        public override void SetDefault()
        {
            // A new setting starts with deal making unchecked.
            OptionChecked = false;
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.DealMakingSettings.Enabled;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            // Sent for every change of the check, so listening panels can follow the checkbox.
            messenger.Send(new DealMakingCheckedMessage(optionChecked));
        }

        protected override void SaveInternal()
        {
            tournamentSetting.DealMakingSettings.Enabled = true;
        }

        protected override void Reset()
        {
            tournamentSetting.DealMakingSettings.Enabled = false;
        }
    }
}
