/*
 * Edits the option that pauses a tournament at the final table, together with the message shown to
 * players during the pause. The message lives in a private property. It changes through the edit
 * dialog command, is filled from the setting when the option is found checked, and is written back
 * on save. Reset and SetDefault both clear the text, and Reset also clears the flag.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI.EditTextDialog;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.PauseOnFinalTable
{
    internal class PauseOnFinalTableViewModel : BaseTournamentSettingOptionViewModel
    {
        private const string CAPTION = "Message to players when tournament is paused";
        public PauseOnFinalTableViewModel(EditTextDialogService editTextDialogService)
            :base(TounamentSettingOptionType.PauseOnFinal)
        {
            EditTextDialogService = editTextDialogService;
            EditMessageCommand = new DelegateCommand(OnEditMessage);
        }

        private EditTextDialogService EditTextDialogService
        {
            get;
        }

        public ICommand EditMessageCommand
        {
            get;
        }

        /// <summary>
        /// Private and without change notification; its text is shown and edited only in the dialog
        /// opened by EditMessageCommand.
        /// </summary>
        private string DescriptionForPauseOnFinalTable
        {
            get;
            set;
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_TOURNEY_PAUSING_START;

        #region Event handlers

        private void OnEditMessage()
        {
            // The current text is passed in so the dialog opens with it.
            string description = EditTextDialogService.Show(CAPTION, 500, DescriptionForPauseOnFinalTable);

            // A null result leaves the stored text unchanged, while any other result, including an
            // empty string, replaces it.
            if (description != null)
            {
                DescriptionForPauseOnFinalTable = description;
            }
        }

        #endregion

        #region Implementation of BaseTournamentSettingsOptionViewModel

        public override void SetDefault()
        {
            OptionChecked = false;
            DescriptionForPauseOnFinalTable = null;
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            // Whether the option counts as checked depends only on the flag; the message text
            // plays no part.
            return tournamentSetting.PauseOnFinalTable;
        }

        protected override void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
            DescriptionForPauseOnFinalTable = tournamentSetting.DescriptionForPauseOnFinalTable;
        }

        protected override void SaveInternal()
        {
            tournamentSetting.PauseOnFinalTable = true;
            tournamentSetting.DescriptionForPauseOnFinalTable = DescriptionForPauseOnFinalTable;
        }

        protected override void Reset()
        {
            tournamentSetting.PauseOnFinalTable = false;
            tournamentSetting.DescriptionForPauseOnFinalTable = null;
        }

        #endregion
    }
}
