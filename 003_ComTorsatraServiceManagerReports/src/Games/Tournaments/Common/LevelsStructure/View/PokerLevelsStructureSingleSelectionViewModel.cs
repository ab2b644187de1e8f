using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure.View
{
    /// <summary>
    /// A levels structure in a levels structure picker.
    /// </summary>
    public class PokerLevelsStructureItemViewModel : GuidItemViewModel
    {
        public PokerLevelsStructureItemViewModel(BLBaseGUID key, string value, bool hasZeroAnteLevel, bool editable)
            : base(key, value)
        {
            HasZeroAnteLevel = hasZeroAnteLevel;
            IsEditable = editable;
        }

        public bool HasZeroAnteLevel { get; }
    }

    /// <summary>
    /// A choice of one levels structure, with the error the server gave for the list and whether
    /// the table's blinds are on the button.
    /// </summary>
    public class PokerLevelsStructureSingleSelectionViewModel : GuidSingleSelectionViewModel<PokerLevelsStructureItemViewModel>
    {
        private readonly PokerLevelsStructureNavigationService navigationService;
        private string serverError;
        private bool buttonBlind;

        public PokerLevelsStructureSingleSelectionViewModel(PokerLevelsStructureNavigationService navigationService)
        {
            this.navigationService = navigationService;
            CreateEnabled = navigationService.CreateEnabled;
            ViewEnabled = navigationService.ViewEnabled;
            EditEnabled = navigationService.EditEnabled;
        }

        /// <summary>
        /// The error the server gave when the levels structures were asked for; null for none.
        /// </summary>
        public string ServerError
        {
            get => serverError;
            private set => SetPropertyValue(ref serverError, value);
        }

        /// <summary>
        /// Whether the table's blinds are on the button.
        /// </summary>
        public bool ButtonBlind
        {
            get => buttonBlind;
            private set => SetPropertyValue(ref buttonBlind, value);
        }

        /// <summary>
        /// Chooses the first levels structure; nothing when the list is empty.
        /// </summary>
        public void SelectFirst()
        {
            SelectedItem = Items?.FirstOrDefault();
        }

        public void SetServerError(string error)
        {
            ServerError = error;
        }

        public void ClearServerError()
        {
            ServerError = null;
        }

        public void SetButtonBlind(bool button)
        {
            ButtonBlind = button;
        }

        protected override void OnAdd()
        {
            navigationService.Add((saved, levelsStructure) =>
            {
                if (saved)
                {
                    AddNewItem(new PokerLevelsStructureItemViewModel(levelsStructure.Guid, levelsStructure.Name,
                        levelsStructure.HasZeroAnteLevel, levelsStructure.Editable), true);
                }
            });
        }

        protected override void OnEdit(PokerLevelsStructureItemViewModel parameter)
        {
            navigationService.Edit(parameter.Key, (saved, levelsStructure) =>
            {
                if (saved)
                {
                    UpdateItem(levelsStructure.Guid, levelsStructure.Name, levelsStructure.Editable);
                }
            });
        }

        protected override void OnView(PokerLevelsStructureItemViewModel parameter)
        {
            navigationService.View(parameter.Key);
        }
    }
}
