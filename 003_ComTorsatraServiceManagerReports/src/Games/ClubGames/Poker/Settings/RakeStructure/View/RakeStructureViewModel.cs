/*
 * Drives the rake structure dialog in create, edit or view mode. Create seeds default items, while
 * Edit and View load an existing structure by id; Create and Edit also load copy items into the
 * child items view model. Save builds a BLRakeStructure from Name, the child's items and the id
 * stored by Edit, then sends it as a create or an update depending on the mode. The result goes to
 * OnSave and to StructureSaved listeners.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.View
{
    internal class RakeStructureViewModel : AsyncSaveViewModel
    {
        /// <summary>
        /// Set by Create, Edit or View and read by Save to choose between create and update.
        /// </summary>
        private OperationType operationType;
        private readonly RakeStructureRepository rakeStructureRepository;
        private readonly DialogService dialogService;
        /// <summary>
        /// Assigned only by Edit; in Create it stays unassigned when Save passes it to
        /// BLRakeStructure.
        /// </summary>
        private BLBaseGUID structureId;

        /// <summary>
        /// Raised after every create or update call with the repository result, whether or not the
        /// result loaded.
        /// </summary>
        public event Action<AsyncCallEventArgs> StructureSaved;

        public RakeStructureViewModel(RakeStructureRepository rakeStructureRepository, SessionContext sessionContext, ReportsBase.Permissions.AdminPermissionService adminPermissionService, DialogService dialogService)
        {
            this.rakeStructureRepository = rakeStructureRepository;
            this.dialogService = dialogService;
            // The child items view model shares this repository and dialog service.
            RakeStructureItemsViewModel = new RakeStructureItemsViewModel(rakeStructureRepository, adminPermissionService, dialogService);
            OpenHelpCommand = new DelegateCommand(() =>
            {
                WebDocPages.DOCS_URL_TBD_LINK_159167_1.Open(sessionContext.WebDocPageUrl);
            });
        }
        public RakeStructureItemsViewModel RakeStructureItemsViewModel { get; }

        public ICommand OpenHelpCommand { get; }
        public OperationType OperationType
        {
            get => operationType;
            private set { SetPropertyValue(ref operationType, value); }
        }

        private string name;
        public string Name
        {
            get => name;
            set { SetPropertyValue(ref name, value); }
        }

        public Task Create()
        {
            // The mode is set first so that a later Save takes the create branch.
            OperationType = OperationType.Create;
            RakeStructureItemsViewModel.CreateDefaultItems();
            return RakeStructureItemsViewModel.LoadCopyItems();
        }

        public async Task Edit(BLBaseGUID structureId)
        {
            OperationType = OperationType.Edit;
            this.structureId = structureId;
            // The structure is loaded before the copy items.
            await Load(structureId);
            await RakeStructureItemsViewModel.LoadCopyItems();
        }

        public Task View(BLBaseGUID structureId)
        {
            OperationType = OperationType.View;
            // View marks both this view model and its child read-only and, unlike Edit, loads no
            // copy items.
            IsReadOnly = true;
            RakeStructureItemsViewModel.IsReadOnly = true;
            return Load(structureId);
        }

        private async Task Load(BLBaseGUID structureId)
        {
            IsLoading = true;
            var result = await rakeStructureRepository.GetRakeStructure(structureId);
            IsLoading = false;

            // When the load fails, Name and the items keep their current values.
            if (result.IsLoaded)
            {
                BLRakeStructure rakeStructure = result.Value;
                Name = rakeStructure.Name;
                RakeStructureItemsViewModel.SetItems(rakeStructure);
            }
        }

        /// <summary>
        /// Base validation runs first; only when it passes is the empty item list reported, through
        /// an error dialog.
        /// </summary>
        public override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }

            if (!RakeStructureItemsViewModel.Items.Any())
            {
                dialogService.ShowErrorMessage(Resources.RAKE_STRUCTURE_CANT_BE_EMPTY);
                return false;
            }

            return true;
        }

        protected override async Task Save()
        {
            var rakeStructure = new BLRakeStructure(Name, RakeStructureItemsViewModel.GetItems(), structureId);
            AsyncCallEventArgs eventArgs;
            // In View mode, or any other mode, Save throws ArgumentOutOfRangeException.
            switch (OperationType)
            {
                case OperationType.Create:
                    eventArgs = await rakeStructureRepository.CreateRakeStructure(rakeStructure);
                    break;
                case OperationType.Edit:
                    eventArgs = await rakeStructureRepository.UpdateRakeStructure(rakeStructure);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(OperationType));
            }

            // OnSave receives whether the repository call loaded, and the full result then goes to
            // subscribers.
            OnSave(eventArgs.IsLoaded);
            StructureSaved?.Invoke(eventArgs);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only Name is checked here, and a name made only of whitespace counts as empty.
            if (propertyName == nameof(Name) && string.IsNullOrWhiteSpace(Name))
            {
                yield return  new ValidationError(nameof(Name) + Resources.CANT_BE_EMPTY, false);
            }
        }
    }
}
