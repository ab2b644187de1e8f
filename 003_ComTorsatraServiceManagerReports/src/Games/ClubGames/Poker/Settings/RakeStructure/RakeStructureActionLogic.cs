/*
 * Opens the rake structure window and puts its view model into create, edit or view mode. Each
 * call builds a fresh view model and window over the repository, session context, permission
 * service and dialog service made in the constructor. When a view model reports a save, the saved
 * list row is passed to AfterSave subscribers on the UI thread.
 */
using System;
using System.Linq;
using System.Windows;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.View;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure
{
    internal class RakeStructureActionLogic
    {
        private readonly RakeStructureRepository rakeStructureRepository;
        private readonly SessionContext sessionContext;
        private readonly AdminPermissionService adminPermissionService;
        private readonly DialogService dialogService;
        /// <summary>
        /// Wherever this class raises the event, the bool argument is always true.
        /// </summary>
        public event Action<bool, BLRakeStructureListItem> AfterSave;


        public RakeStructureActionLogic(IServer server)
        {
            rakeStructureRepository = new RakeStructureRepository(server);
            adminPermissionService = new AdminPermissionService(server);
            sessionContext = new SessionContext(server);
            dialogService = new DialogService();
        }

        public void Create()
        {
            var viewModel = Show();
            viewModel.Create();
        }

        public void Edit(BLBaseGUID structureId)
        {
            var viewModel = Show();
            Edit(viewModel, structureId);
        }

        /// <summary>
        /// Because this method is async void, the catch keeps a failed load from escaping, and
        /// errors go to MessageHelper.ProcessError instead.
        /// </summary>
        private async void Edit(RakeStructureViewModel viewModel, BLBaseGUID structureId)
        {
            try
            {
                await viewModel.Edit(structureId);
            }
            catch (Exception ex)
            {
                MessageHelper.ProcessError(ex);
            }
        }

        public void View(BLBaseGUID structureId)
        {
            var viewModel = Show();
            viewModel.View(structureId);
        }

        private RakeStructureViewModel Show()
        {
            var viewModel = new RakeStructureViewModel(rakeStructureRepository, sessionContext, adminPermissionService, dialogService);
            var view = new RakeStructureWindow(viewModel);
            view.Show();

            // Each window's own view model gets its own subscription, so saves from any open
            // window reach OnStructureSaved.
            viewModel.StructureSaved += OnStructureSaved;
            return viewModel;
        }

        private void OnStructureSaved(AsyncCallEventArgs result)
        {
            // Nothing happens when AfterSave has no subscribers or the save call did not load a
            // result.
            if (AfterSave == null || !result.IsLoaded)
                return;

            // Create and update calls ask for BLRakeStructureListItem results, so the first
            // changed object is read as that type.
            var item = result.ChangedObjects.Cast<BLRakeStructureListItem>().First();
            // Invoke runs AfterSave synchronously on the application dispatcher, so subscribers
            // run on the UI thread.
            Application.Current.Dispatcher.Invoke(AfterSave, new object[]{ true, item });
        }
    }
}
