/*
 * View model for the editable list of rake rows, where each row holds a player range with its
 * rake, per-pot and maximum rake values. The base class is set up over the span from
 * BLRakeSettings.MIN_PLAYERS to MAX_PLAYERS. This class adds loading rows from a BLRakeStructure,
 * reading them back as BLRakeSettings, and copying rows from another saved structure picked from
 * CopyItems. Copying over existing rows and deleting rows both ask for confirmation through the
 * dialog service first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinMax;
using Com.Torsatra.ServiceManager.UIComponents.WPF.ToolBar;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.View
{
    internal class RakeStructureItemsViewModel : MinMaxLinkedRangesViewModel<RakeStructureItemViewModel>, ICopyItemsViewModel<GuidItemViewModel, BLBaseGUID>
    {
        private bool enableExport;
        private ObservableCollection<GuidItemViewModel> copyItems;
        private readonly RakeStructureRepository rakeStructureRepository;
        private readonly DialogService dialogService;

        public RakeStructureItemsViewModel(RakeStructureRepository rakeStructureRepository, AdminPermissionService adminPermissionService, DialogService dialogService)
            : base(BLRakeSettings.MIN_PLAYERS, BLRakeSettings.MAX_PLAYERS, 0)
        {
            this.rakeStructureRepository = rakeStructureRepository;
            this.dialogService = dialogService;
            // Export is allowed only when the admin has the "Export data" permission, and this is
            // read once, at construction.
            EnableExport = adminPermissionService.CheckPermission("Export data");
            CopyItems = new ObservableCollection<GuidItemViewModel>();
            // The command passes the chosen structure Guid to CopyItem and runs it asynchronously.
            CopyItemCommand = new AsyncCommand<BLBaseGUID>(CopyItem);
        }

        public IDelegateCommand CopyItemCommand { get; }

        public ObservableCollection<GuidItemViewModel> CopyItems
        {
            get => copyItems;
            private set => SetPropertyValue(ref copyItems, value);
        }

        public bool EnableExport
        {
            get => enableExport;
            private set => SetPropertyValue(ref enableExport, value);
        }

        public void CreateDefaultItems()
        {
            // A new structure starts with one row that covers the whole span, from MIN_PLAYERS to
            // MAX_PLAYERS.
            Items.Add(new RakeStructureItemViewModel { Range = new LinkedRange(BLRakeSettings.MIN_PLAYERS, BLRakeSettings.MAX_PLAYERS) });
        }
        

        public void SetItems(BLRakeStructure rakeStructure)
        {
            // Existing rows are removed first, so the grid shows only the given structure's rows,
            // in its order.
            Items.Clear();

            foreach (BLRakeSettings item in rakeStructure.Items)
            {
                var viewModel = new RakeStructureItemViewModel();
                viewModel.Init(item);
                Items.Add(viewModel);
            }
        }

        public async Task LoadCopyItems()
        {
            // The list is cleared before the call, so a failed load leaves it empty rather than
            // stale.
            CopyItems.Clear();
            ListCallResult<BLEntityItem> callResult = await rakeStructureRepository.GetRakeStructureItems();

            if (callResult.IsLoaded)
            {
                foreach (BLEntityItem item in callResult.Value)
                {
                    // Each entry keeps the structure's Guid, which the copy command later passes
                    // to CopyItem.
                    CopyItems.Add(new GuidItemViewModel(item.Guid, item.Name, true, true));
                }
            }
        }

        public IReadOnlyList<BLRakeSettings> GetItems()
        {
            // Save turns each row back into BLRakeSettings, in grid order.
            return Items.Select(item => item.Save()).ToList();
        }

        protected override RakeStructureItemViewModel CreateItem()
        {
            return new RakeStructureItemViewModel();
        }

        private async Task CopyItem(BLBaseGUID itemId)
        {
            if (itemId == null)
                return;

            // The question is asked only when rows exist: an empty grid is filled without asking,
            // and a declined question leaves the rows unchanged.
            if (Items.Any() && !dialogService.ShowQuestionMessage(Resources.DATA_WILL_BE_REPLACED_WITH_NEW_ONES_QUESTION))
                return;

            CallResult<BLRakeStructure> callResult = await rakeStructureRepository.GetRakeStructure(itemId);

            // If the load fails, the current rows stay as they were.
            if (callResult.IsLoaded)
                SetItems(callResult.Value);
        }

        protected override void DeleteSelectedItems()
        {
            // Declining keeps the selected rows.
            if (!dialogService.ShowQuestionMessage(Resources.QUESTION_DELETE_ROWS))
            {
                return;
            }

            base.DeleteSelectedItems();
        }
    }
}
