/*
 * Ties a GUID single-selection list to a TournamentJackpotService. Create, edit and view actions
 * are handed to the service. A newly created jackpot comes back through a callback and is added to
 * the list. The create and edit permissions are taken from the service when the view model is
 * built.
 */
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Jackpot
{
    internal class JackpotSingleSelectionViewModel : GuidSingleSelectionViewModel<GuidItemViewModel>
    {
        private readonly TournamentJackpotService jackpotService;

        public JackpotSingleSelectionViewModel(TournamentJackpotService jackpotService)
        {
            this.jackpotService = jackpotService;

            CreateEnabled = jackpotService.CreateEnabled;
            EditEnabled = jackpotService.EditEnabled;
            // OnView also calls Edit on the service, so viewing is allowed exactly when editing
            // is.
            ViewEnabled = EditEnabled;
        }

        protected override void OnAdd()
        {
            jackpotService.Create(OnCreate);
            }

        protected override void OnEdit(GuidItemViewModel parameter) =>
            jackpotService.Edit(parameter.Key);

        protected override void OnView(GuidItemViewModel parameter)
            => jackpotService.Edit(parameter.Key);

        /// <summary>
        /// This is the callback passed to Create. If isLoaded is false, nothing is added. Otherwise
        /// the jackpot's Id and Name become a new list item.
        /// </summary>
        private void OnCreate(bool isLoaded, JackpotName jackpotInfo)
        {
            if (isLoaded)
            {
                AddNewItem(new GuidItemViewModel(jackpotInfo.Id, jackpotInfo.Name, true, true), true);
            }
        }
    }
}
