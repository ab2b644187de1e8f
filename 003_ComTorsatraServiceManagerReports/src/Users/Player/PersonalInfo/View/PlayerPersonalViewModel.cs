/*
 * Hosts the player personal-data screen. Load fetches the player by id and builds four child view
 * models that all share that one player object. Save has each child write its edits into that
 * object, then has the repository store it. The children exist only after a successful Load, so
 * Save relies on Load having run first. Verifying the player is offered as a separate command.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View
{
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Player.Verification;
    using BizLogic;
    using DevExpress.Mvvm;
    using UIComponents.WPF;

    internal class PlayerPersonalViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
    {
        private readonly BLBaseGUID playerId;
        private readonly SessionContext context;
        private readonly PlayerPersonalRepository repository;
        private readonly PlayerPersonalService playerPersonalService;

        private PlayerPersonal player;
        private ContactsViewModel contactsViewModel;
        private PersonalInfoViewModel personalInfoViewModel;
        private AddressInfoViewModel addressInfoViewModel;
        private AccountInfoViewModel accountInfoViewModel;

        public PlayerPersonalViewModel(BLBaseGUID playerId, SessionContext context, PlayerPersonalRepository repository, PlayerPersonalService playerPersonalService, VerificationService verificationService)
        {
            this.playerId = playerId;
            this.context = context;
            this.repository = repository;
            this.playerPersonalService = playerPersonalService;
            
            // The verification service is kept only by this lambda, not in a field.
            VerifyDataCommand = new DelegateCommand(() => verificationService.VerifyPlayer(playerId, false));
        }

        public AccountInfoViewModel AccountInfoViewModel
        {
            get => accountInfoViewModel;
            private set => SetPropertyValue(ref accountInfoViewModel, value);
        }

        public ContactsViewModel ContactsViewModel
        {
            get => contactsViewModel;
            private set => SetPropertyValue(ref contactsViewModel, value);
        }
        
        public PersonalInfoViewModel PersonalInfoViewModel
        {
            get => personalInfoViewModel;
            private set => SetPropertyValue(ref personalInfoViewModel, value);
        }
        
        public AddressInfoViewModel AddressInfoViewModel
        {
            get => addressInfoViewModel;
            private set => SetPropertyValue(ref addressInfoViewModel, value);
        }

        public DelegateCommand VerifyDataCommand { get; }

        public async Task Load()
        {
            var loadResult = await repository.Get(playerId);
            // If the repository reports nothing loaded, the window is closed and all four child
            // view models stay null.
            if (!loadResult.IsLoaded)
            {
                Close();
                return;
            }

            player = loadResult.Value;
            
            // Each setter raises change notification, so bindings pick up the new children once
            // the awaited load finishes.
            AccountInfoViewModel = new AccountInfoViewModel(player, context, playerPersonalService);
            ContactsViewModel = new ContactsViewModel(player, context);
            PersonalInfoViewModel = new PersonalInfoViewModel(player, context);
            AddressInfoViewModel = new AddressInfoViewModel(player, context);
        }

        /// <summary>
        /// All four children must write into player before repository.Set runs, so the stored
        /// object holds every edit; the repository's result is passed on to OnSave.
        /// </summary>
        protected override async Task Save()
        {
            AccountInfoViewModel.Save();
            ContactsViewModel.Save();
            PersonalInfoViewModel.Save();
            AddressInfoViewModel.Save();

            OnSave(await repository.Set(player));
        }
    }
}
