using System;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.View
{
    /// <summary>
    /// The quick seat category editor: loads the category's blocks, starts on a block (or on a
    /// clone of it) and saves all the blocks of the category at once.
    /// </summary>
    internal class QuickSeatsCategoryViewModel : AsyncSaveViewModel
    {
        private readonly QuickSeatCategoryService quickSeatCategoryService;
        private readonly DialogService dialogService;
        private BLBaseGUID categoryId;
        private string name;

        public QuickSeatsCategoryViewModel(QuickSeatCategoryService quickSeatCategoryService, QuickSeatBlocksListViewModel quickSeatBlocksListViewModel, DialogService dialogService)
        {
            this.quickSeatCategoryService = quickSeatCategoryService;
            this.dialogService = dialogService;
            QuickSeatBlocksListViewModel = quickSeatBlocksListViewModel;
        }

        public QuickSeatBlocksListViewModel QuickSeatBlocksListViewModel { get; }

        /// <summary>
        /// The category's name.
        /// </summary>
        public string Name
        {
            get => name;
            private set => SetPropertyValue(ref name, value);
        }

        /// <summary>
        /// Raised with the server's answer to each save.
        /// </summary>
        public event Action<AsyncCallEventArgs> CategorySaved;

        /// <summary>
        /// Loads the category and selects the block. Errors are shown, not thrown: the caller does
        /// not wait for this.
        /// </summary>
        public async Task Edit(BLBaseGUID quickSeatBlockId, BLBaseGUID categoryId, QuickSeatInitData quickSeatInitData)
        {
            try
            {
                await Load(quickSeatBlockId, categoryId, quickSeatInitData);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        /// <summary>
        /// Loads the category and adds a copy of the block after it, selected; the copy is saved
        /// with the category.
        /// </summary>
        public async Task Clone(BLBaseGUID quickSeatBlockId, BLBaseGUID categoryId, QuickSeatInitData quickSeatInitData)
        {
            try
            {
                if (await Load(quickSeatBlockId, categoryId, quickSeatInitData) && QuickSeatBlocksListViewModel.SelectedBlock != null)
                {
                    QuickSeatBlocksListViewModel.Clone(QuickSeatBlocksListViewModel.SelectedBlock);
                }
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        private async Task<bool> Load(BLBaseGUID quickSeatBlockId, BLBaseGUID categoryId, QuickSeatInitData quickSeatInitData)
        {
            this.categoryId = categoryId;
            Name = quickSeatInitData.Category.Name;
            IsLoading = true;
            CallResult<QuickSeatCategoryData> result;
            try
            {
                result = await quickSeatCategoryService.Load(categoryId);
            }
            finally
            {
                IsLoading = false;
            }

            // Nothing loaded: nothing to edit or save.
            if (!result.IsLoaded)
            {
                SaveEnabled = false;
                return false;
            }

            QuickSeatBlocksListViewModel.SetBlocks(result.Value, quickSeatBlockId);
            return true;
        }

        /// <summary>
        /// Every block needs a name.
        /// </summary>
        public override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }

            if (QuickSeatBlocksListViewModel.Blocks.Any(block => string.IsNullOrWhiteSpace(block.Name)))
            {
                dialogService.ShowErrorMessage("Each quick seat needs a name.");
                return false;
            }

            return true;
        }

        protected override async Task Save()
        {
            var result = await quickSeatCategoryService.Save(categoryId, QuickSeatBlocksListViewModel.GetBlocks());
            CategorySaved?.Invoke(result);
            OnSave(result.IsLoaded);
        }
    }
}
