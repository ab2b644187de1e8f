/*
 * Backs a single-user search box. SearchCommand asks FindUserService for the typed text and
 * replaces Items with the rows found. Setting SelectedItem sends a selected or cleared message
 * through the messenger and revalidates the pick, whether the user picks, Select is called or
 * ClearCommand runs. An empty pick is reported as an error only after SetCanValidate(true).
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.Single;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User.View
{
    /// <summary>
    /// A search box for one user: the text typed is searched on the server, and picking a found
    /// user (or clearing the pick) is announced through the messenger.
    /// </summary>
    public class FindUserViewModel : BaseValidateViewModel
    {
        private readonly FindUserService service;

        private readonly IMessenger messenger;

        /// <summary>
        /// False until SetCanValidate turns it on, so a new box shows no error for an empty pick.
        /// </summary>
        private bool canValidate;

        public FindUserViewModel(FindUserService service, IMessenger messenger)
        {
            this.service = service;
            this.messenger = messenger;
            SearchCommand = new AsyncCommand(Search);
            ClearCommand = new DelegateCommand(Clear);
        }

        private string searchText;

        public string SearchText
        {
            get => searchText;
            set => SetPropertyValue(ref searchText, value);
        }

        private ObservableCollection<FoundUserViewModel> items = new ObservableCollection<FoundUserViewModel>();

        public ObservableCollection<FoundUserViewModel> Items
        {
            get => items;
            private set => SetPropertyValue(ref items, value);
        }

        private FoundUserViewModel selectedItem;

        public FoundUserViewModel SelectedItem
        {
            get => selectedItem;
            set
            {
                // Only a real change goes on: setting the same item again neither revalidates nor
                // sends a second message.
                if (SetPropertyValue(ref selectedItem, value))
                {
                    Validate(nameof(SelectedItem));
                    if (value != null)
                    {
                        messenger.Send(new FoundItemSelectedMessage<FoundUserViewModel>(value));
                    }
                    else
                    {
                        messenger.Send(new FoundItemClearedMessage());
                    }
                }
            }
        }

        public ICommand SearchCommand { get; }

        public ICommand ClearCommand { get; }

        /// <summary>
        /// Picks the given user as if he had been found and chosen.
        /// </summary>
        public void Select(FoundUserRow row)
        {
            var item = new FoundUserViewModel(row);
            // The item is put in a fresh one-item list before it is selected, so the selection is
            // always one of the items the box holds.
            Items = new ObservableCollection<FoundUserViewModel> { item };
            SelectedItem = item;
        }

        /// <summary>
        /// Whether a user must be picked: only then is an empty pick an error.
        /// </summary>
        public void SetCanValidate(bool value)
        {
            canValidate = value;
            Validate(nameof(SelectedItem));
        }

        private async Task Search()
        {
            // The current pick is left as it is; only the list of found users is replaced.
            var rows = await service.FindUsers(SearchText);
            Items = new ObservableCollection<FoundUserViewModel>(rows.Select(row => new FoundUserViewModel(row)));
        }

        private void Clear()
        {
            // Goes through the SelectedItem setter, so FoundItemClearedMessage is sent only if
            // something was picked.
            SelectedItem = null;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Yields an error only for SelectedItem, only while validation is on and only when
            // nothing is picked.
            if (propertyName == nameof(SelectedItem) && canValidate && SelectedItem == null)
            {
                yield return new ValidationError("Please select a user", false);
            }
        }
    }
}
