/*
 * Opens the payout structure window for a server in create, edit or view mode. Each entry point
 * builds a fresh PayoutStructuresViewModel from a repository and services bound to the server,
 * subscribes to its StructureSaved event, shows the window, then puts the view model in the
 * requested mode. When a save completes and AfterSave has subscribers, the first changed list item
 * is raised on the UI dispatcher.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.View;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables
{
    internal class PokerPayoutTableActionLogic
    {
        private readonly IServer server;

        /// <summary>
        /// Raised with the save result flag and the first changed list item, or null when no
        /// objects changed; handlers run on the dispatcher thread.
        /// </summary>
        public event Action<bool, BLPayoutTablesListItem> AfterSave;

        public PokerPayoutTableActionLogic(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Limits the choice to three structure types; callers that need another set use the
        /// overload that takes a list.
        /// </summary>
        public void Create()
        {
            var availableTypes = new[]
            {
                PayoutStructureType.CashByPlace,
                PayoutStructureType.TicketsByPrizePool,
                PayoutStructureType.Windfall,
            };

            Create(availableTypes);
        }

        public void Create(IReadOnlyList<PayoutStructureType> payoutStructureTypes)
        {
            var viewModel = Show();

            viewModel.Create(payoutStructureTypes);
        }

        public void Edit(PayoutStructureType payoutStructureType, BLBaseGUID payoutStructureId)
        {
            var viewModel = Show();
            Edit(viewModel, payoutStructureType, payoutStructureId);
        }

        /// <summary>
        /// Because this is async void, Edit returns before loading finishes. Exceptions from the
        /// view model are caught here and shown through MessageHelper, since no caller can await
        /// this method.
        /// </summary>
        private async void Edit(PayoutStructuresViewModel viewModel, PayoutStructureType payoutStructureType, BLBaseGUID payoutTableId)
        {
            try
            {
                await viewModel.Edit(payoutStructureType, payoutTableId);
            }
            catch (Exception err)
            {
                MessageHelper.ProcessError(err);
            }
        }

        public void View(PayoutStructureType payoutStructureType, BLBaseGUID payoutStructureId)
        {
            var viewModel = Show();
            viewModel.View(payoutStructureType, payoutStructureId);
        }

        /// <summary>
        /// The window is shown before a mode is set, so the caller's Create, Edit or View call
        /// fills a window that is already visible.
        /// </summary>
        private PayoutStructuresViewModel Show()
        {
            var viewModel = new PayoutStructuresViewModel(
                new PokerPayoutTableRepository(server),
                new AdminPermissionService(server),
                new FeaturesService(server),
                new DialogService(),
                new SessionContext(server));

            viewModel.StructureSaved += OnStructureSaved;

            var view = new PayoutStructuresWindow(viewModel);
            view.Show();
            return viewModel;
        }


        /// <summary>
        /// Returns early when there are no AfterSave subscribers or the result is not loaded.
        /// </summary>
        private void OnStructureSaved(AsyncCallEventArgs result)
        {
            if (AfterSave == null || result.IsLoaded == false)
                return;

            var created = result.IsLoaded;
            BLPayoutTablesListItem createdItem = null;
            // The cast throws if a changed object is not a payout list item, and only the first
            // item is passed on.
            if (created && result.ChangedObjects.Any())
                createdItem = result.ChangedObjects.Cast<BLPayoutTablesListItem>().First();

            // Dispatcher.Invoke runs the handlers synchronously on the application's UI thread,
            // whichever thread raised StructureSaved.
            Application.Current.Dispatcher.Invoke(AfterSave, result.IsLoaded, createdItem);
        }
    }
}
