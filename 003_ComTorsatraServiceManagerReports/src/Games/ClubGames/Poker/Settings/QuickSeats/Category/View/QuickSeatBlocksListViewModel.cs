using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.View
{
    /// <summary>
    /// The blocks of the category in their order, with the one being edited; blocks are added (of
    /// a kind the category allows), cloned, removed and moved up or down.
    /// </summary>
    public class QuickSeatBlocksListViewModel : BaseViewModel
    {
        private readonly IReadOnlyDictionary<QuickSeatBlockType, QuickSeatBlockViewModelFactory> viewModelsFactories;
        private QuickSeatCategoryData data;
        private QuickSeatBlockViewModel selectedBlock;
        private bool isChanged;

        public QuickSeatBlocksListViewModel(IReadOnlyDictionary<QuickSeatBlockType, QuickSeatBlockViewModelFactory> viewModelsFactories, IMessenger messenger)
        {
            this.viewModelsFactories = viewModelsFactories;
            messenger.Register<QuickSeatBlockChangedMessage>(this, message => IsChanged = true);
            AddBlockCommand = new DelegateCommand<QuickSeatBlockUiType>(uiType => AddBlock(uiType.BlockType), uiType => uiType != null);
            CloneBlockCommand = new DelegateCommand(() => Clone(SelectedBlock), () => SelectedBlock != null);
            RemoveBlockCommand = new DelegateCommand(() => Remove(SelectedBlock), () => SelectedBlock != null);
            MoveUpCommand = new DelegateCommand(() => Move(SelectedBlock, -1), () => SelectedBlock != null);
            MoveDownCommand = new DelegateCommand(() => Move(SelectedBlock, 1), () => SelectedBlock != null);
        }

        public ObservableCollection<QuickSeatBlockViewModel> Blocks { get; } = new ObservableCollection<QuickSeatBlockViewModel>();

        /// <summary>
        /// The kinds of block the category allows and the editor knows.
        /// </summary>
        public ObservableCollection<QuickSeatBlockUiType> AllowedUiTypes { get; } = new ObservableCollection<QuickSeatBlockUiType>();

        public QuickSeatBlockViewModel SelectedBlock
        {
            get => selectedBlock;
            set => SetPropertyValue(ref selectedBlock, value);
        }

        /// <summary>
        /// Whether a block was added, removed, moved or renamed or its status changed since the
        /// blocks were set.
        /// </summary>
        public bool IsChanged
        {
            get => isChanged;
            private set => SetPropertyValue(ref isChanged, value);
        }

        public DelegateCommand<QuickSeatBlockUiType> AddBlockCommand { get; }

        public DelegateCommand CloneBlockCommand { get; }

        public DelegateCommand RemoveBlockCommand { get; }

        public DelegateCommand MoveUpCommand { get; }

        public DelegateCommand MoveDownCommand { get; }

        /// <summary>
        /// Shows the loaded blocks and selects the one with the id (the first when none has it).
        /// </summary>
        public void SetBlocks(QuickSeatCategoryData data, BLBaseGUID selectedBlockId)
        {
            this.data = data;
            AllowedUiTypes.Clear();
            foreach (var blockType in data.Config.AllowedBlockTypes.Where(viewModelsFactories.ContainsKey))
            {
                AllowedUiTypes.Add(viewModelsFactories[blockType].UiType);
            }

            Blocks.Clear();
            foreach (var block in data.Blocks)
            {
                Blocks.Add(Create(block));
            }

            // By the id's value: a report row's id is a server-bound BLGUID, which never equals a plain id.
            SelectedBlock = Blocks.FirstOrDefault(block => block.GetBlock().Guid?.Value == selectedBlockId?.Value) ?? Blocks.FirstOrDefault();
            IsChanged = false;
        }

        /// <summary>
        /// Adds a new inactive block of the kind at the end and selects it.
        /// </summary>
        public void AddBlock(QuickSeatBlockType blockType)
        {
            Insert(Blocks.Count, new BLQuickSeatBlock { BlockType = blockType, Status = QuickSeatBlockStatus.Inactive });
        }

        /// <summary>
        /// Adds a copy of the block, as a new block, right after it and selects the copy.
        /// </summary>
        public void Clone(QuickSeatBlockViewModel block)
        {
            Insert(Blocks.IndexOf(block) + 1, block.GetCopy());
        }

        public void Remove(QuickSeatBlockViewModel block)
        {
            var index = Blocks.IndexOf(block);
            Blocks.Remove(block);
            SelectedBlock = Blocks.Count == 0 ? null : Blocks[System.Math.Min(index, Blocks.Count - 1)];
            IsChanged = true;
        }

        /// <summary>
        /// Moves the block up (-1) or down (1); the first block does not move up, the last not down.
        /// </summary>
        public void Move(QuickSeatBlockViewModel block, int offset)
        {
            var index = Blocks.IndexOf(block);
            var target = index + offset;
            if (target < 0 || target >= Blocks.Count)
            {
                return;
            }

            Blocks.Move(index, target);
            IsChanged = true;
        }

        /// <summary>
        /// The blocks as edited, in their order.
        /// </summary>
        public IReadOnlyList<BLQuickSeatBlock> GetBlocks()
        {
            return Blocks.Select(block => block.GetBlock()).ToList();
        }

        private void Insert(int index, BLQuickSeatBlock block)
        {
            var viewModel = Create(block);
            Blocks.Insert(index, viewModel);
            SelectedBlock = viewModel;
            IsChanged = true;
        }

        /// <summary>
        /// The editor of the block by its kind's factory, with the fields the category gives that
        /// kind; throws when the category has no config for the kind.
        /// </summary>
        private QuickSeatBlockViewModel Create(BLQuickSeatBlock block)
        {
            return viewModelsFactories[block.BlockType].Create(block, data.Config.GetQuickSeatBlockConfig(block.BlockType), data);
        }
    }
}
