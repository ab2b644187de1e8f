/*
 * Opens the mission editor in three modes: create, edit and view. Each call builds a fresh
 * MissionViewModel with its own InstantPrizeViewModel from the injected factory, messenger,
 * session data and dictionaries. The call then loads the view model through Create, Edit or View
 * and shows it in a MissionWindow. No state is kept between calls apart from the injected
 * dependencies.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.InstantPrizes.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions
{
    internal class MissionNavigationService
    {
        private readonly MissionDetailsViewModelsFactory missionDetailsViewModelsFactory;
        private readonly IMessenger messenger;
        private readonly BLSessionData sessionData;
        private readonly ServerDictionaries serverDictionaries;

        public MissionNavigationService(
            MissionDetailsViewModelsFactory missionDetailsViewModelsFactory,
            IMessenger messenger,
            BLSessionData sessionData,
            ServerDictionaries serverDictionaries
        )
        {
            this.missionDetailsViewModelsFactory = missionDetailsViewModelsFactory;
            this.messenger = messenger;
            this.sessionData = sessionData;
            this.serverDictionaries = serverDictionaries;
        }

        /// <summary>
        /// A new view model and a new InstantPrizeViewModel are built for every window, so edits in
        /// one window never leak into another.
        /// </summary>
        private MissionViewModel CreateMissionViewModel()
        {
            return new MissionViewModel(
                new InstantPrizeViewModel(messenger),
                missionDetailsViewModelsFactory,
                messenger,
                sessionData,
                serverDictionaries
            );
        }

        private static void Show(MissionViewModel missionViewModel)
        {
            var window = new MissionWindow(missionViewModel);
            // ShowDialog is modal, so Create, Edit and View return only after the window closes.
            window.ShowDialog();
        }

        /// <summary>
        /// Loads the view model for a new mission before the window is shown.
        /// </summary>
        public void Create(MissionBasedContestBean bean)
        {
            var missionViewModel = CreateMissionViewModel();
            missionViewModel.Create(bean);
            Show(missionViewModel);
        }

        /// <summary>
        /// The editable flag is passed to the view model, which decides whether the window allows
        /// changes.
        /// </summary>
        public void Edit(Mission mission, bool editable, MissionBasedContestBean bean)
        {
            var missionViewModel = CreateMissionViewModel();
            missionViewModel.Edit(mission, editable, bean);
            Show(missionViewModel);
        }

        /// <summary>
        /// Loads the mission for viewing, with no editable flag.
        /// </summary>
        public void View(Mission mission, MissionBasedContestBean bean)
        {
            var missionViewModel = CreateMissionViewModel();
            missionViewModel.View(mission, bean);
            Show(missionViewModel);
        }
    }
}
