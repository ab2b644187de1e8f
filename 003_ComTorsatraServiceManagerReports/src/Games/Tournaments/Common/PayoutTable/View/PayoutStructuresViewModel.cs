/*
 * Drives the dialog that creates, edits or views a single tournament payout structure. Exactly one
 * of Create, Edit or View is called first. It sets the operation type, fills the type list and
 * selects a type. The type-changed handler then builds or reuses an items view model for that
 * type. Outside View mode, it also loads the existing structures that can be copied from. Edit and
 * View then fetch the stored structure and give it to that items view model. Save asks the items
 * view model for the structure, sends it to the repository as a create or an update, and raises
 * StructureSaved with the result.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall.View;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.ToolBar;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.View
{
    internal class PayoutStructuresViewModel : AsyncSaveViewModel, ICopyItemsViewModel<GuidItemViewModel, BLBaseGUID>
    {
        private readonly PokerPayoutTableRepository payoutTableRepository;
        private readonly SessionContext sessionContext;
        private readonly FeaturesService featuresService;
        private readonly DialogService dialogService;

        /// <summary>
        /// Keeps one items view model per type. Switching away from a type and back restores its
        /// edited rows instead of rebuilding them.
        /// </summary>
        private readonly IDictionary<PayoutStructureType, IPayoutStructureItemsViewModel> payoutStructureViewModels =
            new Dictionary<PayoutStructureType, IPayoutStructureItemsViewModel>();

        /// <summary>
        /// Caches the copy-source list for each type. An entry is added only after a successful
        /// load, so a failed load is retried the next time that type is selected.
        /// </summary>
        private readonly IDictionary<PayoutStructureType, IReadOnlyList<GuidItemViewModel>> payoutStructureItems =
            new Dictionary<PayoutStructureType, IReadOnlyList<GuidItemViewModel>>();

        private string name;
        private IPayoutStructureItemsViewModel payoutStructureViewModel;
        private OperationType operationType;
        private PayoutStructureType? selectedPayoutStructureType;
        private BLBaseGUID payoutStructureId;
        private bool enableExport;

        public PayoutStructuresViewModel(PokerPayoutTableRepository payoutTableRepository,
            AdminPermissionService adminPermissionService,
            FeaturesService featuresService,
            DialogService dialogService,
            SessionContext sessionContext)
        {
            this.payoutTableRepository = payoutTableRepository;
            this.sessionContext = sessionContext;
            this.featuresService = featuresService;
            this.dialogService = dialogService;
            OpenDocCommand = new DelegateCommand(OpenDoc);
            // The export permission is read once, here. Each items view model copies it when it is
            // created.
            EnableExport = adminPermissionService.CheckPermission("Export data");
            
            PayoutStructureTypes = new ObservableCollection<ItemViewModel<PayoutStructureType>>();
            PayoutStructureTypeChangedCommand = new DelegateCommand(OnPayoutStructureTypeChanged);
            CopyItems = new ObservableCollection<GuidItemViewModel>();
            CopyItemCommand = new AsyncCommand<BLBaseGUID>(CopyItem);
        }

        public event Action<AsyncCallEventArgs> StructureSaved;

        public IDelegateCommand PayoutStructureTypeChangedCommand { get; }

        public IDelegateCommand CopyItemCommand { get; }

        public ICommand OpenDocCommand { get; }

        public ObservableCollection<GuidItemViewModel> CopyItems { get; }

        public ObservableCollection<ItemViewModel<PayoutStructureType>> PayoutStructureTypes { get; }

        public bool EnableExport
        {
            get => enableExport;
            private set => SetPropertyValue(ref enableExport, value);
        }

        public OperationType OperationType
        {
            get => operationType;
            private set => SetPropertyValue(ref operationType, value);
        }

        public string Name
        {
            get => name;
            set => SetPropertyValue(ref name, value);
        }

        public PayoutStructureType? SelectedPayoutStructureType
        {
            get => selectedPayoutStructureType;
            set => SetPropertyValue(ref selectedPayoutStructureType, value);
        }

        public IPayoutStructureItemsViewModel PayoutStructureViewModel
        {
            get => payoutStructureViewModel;
            private set => SetPropertyValue(ref payoutStructureViewModel, value);
        }

        /// <summary>
        /// Filters out types whose feature is off, then selects the first remaining type. If
        /// nothing remains, First throws InvalidOperationException. payoutStructureId is never set
        /// on this path, so Save passes its default null.
        /// </summary>
        public void Create(IReadOnlyList<PayoutStructureType> payoutStructureTypes)
        {
            OperationType = OperationType.Create;
            AddPayoutStructureTypes(FilterPayoutStructureTypes(payoutStructureTypes));
            SelectedPayoutStructureType = PayoutStructureTypes.First().Key;
        }

        public async Task Edit(PayoutStructureType payoutStructureType, BLBaseGUID payoutStructureId)
        {
            OperationType = OperationType.Edit;
            // Stored for Save, which sends it with the structure so the repository updates this
            // record.
            this.payoutStructureId = payoutStructureId;
            AddPayoutStructureTypes(payoutStructureType);
            await Load(payoutStructureId);
        }

        public Task View(PayoutStructureType payoutStructureType, BLBaseGUID payoutStructureId)
        {
            OperationType = OperationType.View;
            AddPayoutStructureTypes(payoutStructureType);
            // The form and the current structure view model are both set read-only, and nothing is
            // saved; the structure view model must already exist here because selecting the type
            // above creates it through the type-changed command.
            IsReadOnly = true;
            PayoutStructureViewModel.IsReadOnly = true;
            SaveEnabled = false;
            return Load(payoutStructureId);
        }

        /// <summary>
        /// Each known type is gated by a feature key. Types whose feature is disabled are dropped,
        /// and a type with no mapping throws. Example: given [CashByPlace, Windfall] with only
        /// POKER_TOURNAMENTS enabled, the result is [CashByPlace]. Input order is kept.
        /// </summary>
        private IReadOnlyList<PayoutStructureType> FilterPayoutStructureTypes(IReadOnlyList<PayoutStructureType> types)
        {
            var featureKeysForTypes = new Dictionary<PayoutStructureType, FeatureKeys>
            {
                [PayoutStructureType.CashByPlace] = FeatureKeys.POKER_TOURNAMENTS,
                [PayoutStructureType.TicketsByPrizePool] = FeatureKeys.SATELLITES,
                [PayoutStructureType.Windfall] = FeatureKeys.WINDFALL,
            };

            var availableTypes = new List<PayoutStructureType>();
            foreach (var type in types)
            {
                if (featureKeysForTypes.TryGetValue(type, out var feature))
                {
                    if (featuresService.HasFeature(feature))
                    {
                        availableTypes.Add(type);
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException("payoutType");
                }
            }

            return availableTypes;
        }

        /// <summary>
        /// Display labels come from the session's payout-type dictionary and are looked up per
        /// type. The collection is only appended to, never cleared, so each call adds more entries.
        /// </summary>
        private void AddPayoutStructureTypes(IReadOnlyList<PayoutStructureType> payoutStructureTypes)
        {
            var typesViewModels = new PayoutStructureTypeEnumConverter(sessionContext.Constants.PayoutStructureTypes)
                .ConvertDictionary(
                    sessionContext.Dictionaries.GetDictionary("DYID_PAYOUT_STRUCTURE_TYPE"),
                    payoutStructureTypes);

            foreach (var payoutStructureType in payoutStructureTypes)
            {
                PayoutStructureTypes.Add(new ItemViewModel<PayoutStructureType>(payoutStructureType,
                    typesViewModels[payoutStructureType]));
            }
        }

        /// <summary>
        /// Edit and View offer only the stored structure's type. That type is selected right away.
        /// </summary>
        private void AddPayoutStructureTypes(PayoutStructureType payoutStructureType)
        {
            AddPayoutStructureTypes(new[] { payoutStructureType });
            SelectedPayoutStructureType = payoutStructureType;
        }

        /// <summary>
        /// IsLoading is turned off once the call returns, whatever the result. A failed load leaves
        /// Name and the rows as they were.
        /// </summary>
        private async Task Load(BLBaseGUID payoutStructureId)
        {
            IsLoading = true;
            var loadStructureResult = await payoutTableRepository.GetPayoutTableById(payoutStructureId);
            IsLoading = false;
            if (loadStructureResult.IsLoaded)
            {
                var structure = loadStructureResult.Value;
                Name = structure.Name;
                PayoutStructureViewModel.SetItems(structure);
            }
        }

        /// <summary>
        /// Returns early when the selection is cleared.
        /// </summary>
        private void OnPayoutStructureTypeChanged()
        {
            if (!SelectedPayoutStructureType.HasValue)
            {
                return;
            }

            var selectedPayoutStructureType = SelectedPayoutStructureType.Value;

            // Load saved state or create default view model
            if (payoutStructureViewModels.TryGetValue(selectedPayoutStructureType, out var viewModel))
            {
                PayoutStructureViewModel = viewModel;
            }
            else
            {
                // Default rows are created only in Create mode. In Edit and View the new items
                // view model stays empty until Load fills it.
                PayoutStructureViewModel = CreatePayoutStructureViewModel(selectedPayoutStructureType);
                PayoutStructureViewModel.EnableExport = EnableExport;
                payoutStructureViewModels.Add(selectedPayoutStructureType, PayoutStructureViewModel);
                if (OperationType == OperationType.Create)
                {
                    PayoutStructureViewModel.CreateDefaultItems();
                }
            }

            // View mode has no copy-from list.
            if (OperationType == OperationType.View)
            {
                return;
            }

            // The old type's list is cleared first, so it doesn't stay visible while the new
            // type's list loads asynchronously.
            CopyItems.Clear();
            SetCopyItems(selectedPayoutStructureType);
        }

        /// <summary>
        /// Uses the cached list when there is one, otherwise fetches it from the repository. If the
        /// fetch fails, copyItems stays null and CopyItems remains empty. The second Clear drops
        /// anything added while the fetch was in progress.
        /// </summary>
        private async Task SetCopyItems(PayoutStructureType payoutStructureType)
        {
            if (!payoutStructureItems.TryGetValue(payoutStructureType, out var copyItems))
            {
                var items = await payoutTableRepository
                    .GetPayoutTableItemsByTypes(new[] { payoutStructureType });

                if (items.IsLoaded)
                {
                    copyItems = items.Value.GetGuidItemViewModels();
                    payoutStructureItems.Add(payoutStructureType, copyItems);
                }
            }

            if (copyItems is not null)
            {
                CopyItems.Clear();
                foreach (var copyItemsItem in copyItems)
                {
                    CopyItems.Add(copyItemsItem);
                }
            }
        }

        /// <summary>
        /// Maps each supported type to its items view model. Only the fixed variant also receives
        /// the session context. Any other type throws.
        /// </summary>
        private IPayoutStructureItemsViewModel CreatePayoutStructureViewModel(PayoutStructureType payoutStructureType)
        {
            switch (payoutStructureType)
            {
                case PayoutStructureType.CashByPlace:
                    return new FloatPayoutStructureViewModel(dialogService);
                case PayoutStructureType.TicketsByPrizePool:
                    return new FixedPayoutStructureViewModel(sessionContext, dialogService);
                case PayoutStructureType.Windfall:
                    return new WindfallPayoutStructureItemsViewModel(dialogService);
            }

            throw new ArgumentOutOfRangeException(nameof(payoutStructureType));
        }

        /// <summary>
        /// Base validation runs first. An error dialog is shown only when that passes and the
        /// current structure has no rows.
        /// </summary>
        public override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }

            if (!PayoutStructureViewModel.ContainsItems)
            {
                dialogService.ShowErrorMessage(Resources.PAYOUT_TABLE_CANT_BE_EMPTY);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only Create and Edit can save; any other operation type throws. In View mode saving is
        /// disabled.
        /// </summary>
        protected override async Task Save()
        {
            var structure = payoutStructureViewModel.SaveStructure(name, payoutStructureId);
            AsyncCallEventArgs callResult;
            switch (operationType)
            {
                case OperationType.Create:
                    callResult = await payoutTableRepository.CreatePayoutTable(structure);
                    break;
                case OperationType.Edit:
                    callResult = await payoutTableRepository.UpdatePayoutTable(structure);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(operationType));
            }

            OnSave(callResult.IsLoaded);
            // StructureSaved is raised on failure as well as on success. Subscribers get the full
            // call result and must check IsLoaded themselves.
            StructureSaved?.Invoke(callResult);
        }

        private void OpenDoc()
        {
            // Opens the documentation page of whichever structure type is currently shown, using
            // the session's base documentation URL.
            PayoutStructureViewModel.DocPage.Open(sessionContext.WebDocPageUrl);
        }

        private async Task CopyItem(BLBaseGUID itemId)
        {
            // A null id, such as an empty selection in the copy list, does nothing.
            if (itemId is null)
            {
                return;
            }

            // The user is asked to confirm only when existing rows would be replaced. Declining
            // keeps them.
            if (PayoutStructureViewModel.ContainsItems)
            {
                var confirmResult = dialogService.ShowQuestionMessage(Resources.DATA_WILL_BE_REPLACED_WITH_NEW_ONES_QUESTION);

                if (!confirmResult)
                {
                    return;
                }
            }

            var loadResult = await payoutTableRepository.GetPayoutTableById(itemId);
            // Replaces the current rows only when the load succeeds. A failed load leaves them
            // unchanged.
            if (loadResult.IsLoaded)
            {
                PayoutStructureViewModel.SetItems(loadResult.Value);
            }
        }

        /// <summary>
        /// Only Name is checked. A null, empty or whitespace-only name gives one error: the
        /// property name followed by the resource text.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Name) && string.IsNullOrWhiteSpace(Name))
            {
                yield return new ValidationError(nameof(Name) + Resources.CANT_BE_EMPTY);
            }
        }
    }
}
