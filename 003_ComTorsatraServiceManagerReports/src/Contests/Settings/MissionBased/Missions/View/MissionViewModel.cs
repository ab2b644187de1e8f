/*
 * Drives the mission dialog of a mission-based contest. One of Create, Edit or View must be called
 * first, because each runs Init, which stores the contest bean, sets the caption, prepares the
 * instant prize editor and adds one name row per session language. Edit and View then run Load,
 * which selects the mission's type; that selection builds the type's settings editor through the
 * factory before the editor receives the mission. Save gathers the non-blank names and lets the
 * settings editor create or update the mission. It then copies the hits limit and the instant
 * prize onto the mission and announces it through the messenger.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.InstantPrizes.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View
{
    /// <summary>
    /// The mission window: the mission type (chosen only when creating), the names by language, the
    /// hits a participant may score, the instant prize and the type's own settings. Saving sends
    /// MissionSavedMessage with the created or edited mission; viewing saves nothing.
    /// </summary>
    internal class MissionViewModel : SaveViewModel
    {
        /// <summary>
        /// Supplies the type list, and a new settings editor each time the selected type changes.
        /// </summary>
        private readonly MissionDetailsViewModelsFactory missionDetailsViewModelsFactory;
        private readonly IMessenger messenger;
        private readonly BLSessionData sessionData;
        private readonly ServerDictionaries serverDictionaries;

        /// <summary>
        /// Set by Init and needed by CreateDetailsViewModel, so it must be set before any type is
        /// selected; it also gives the documentation page address.
        /// </summary>
        private MissionBasedContestBean bean;
        /// <summary>
        /// The mission being edited. It stays null while creating, which tells Save to have the
        /// settings editor build a new one.
        /// </summary>
        private Mission mission;
        private bool isCreateMode;
        private string caption;
        private int maxHitsPerParticipant;
        private MissionType? selectedMissionType;
        private IMissionDetailsViewModel detailsViewModel;

        public MissionViewModel(
            InstantPrizeViewModel instantPrizeViewModel,
            MissionDetailsViewModelsFactory missionDetailsViewModelsFactory,
            IMessenger messenger,
            BLSessionData sessionData,
            ServerDictionaries serverDictionaries)
        {
            InstantPrizeViewModel = instantPrizeViewModel;
            this.missionDetailsViewModelsFactory = missionDetailsViewModelsFactory;
            this.messenger = messenger;
            this.sessionData = sessionData;
            this.serverDictionaries = serverDictionaries;
            // Built once from the factory's MissionTypes, so only types that have an editor can be
            // chosen.
            MissionTypes = ComboUtils.GetItemViewModels(missionDetailsViewModelsFactory.MissionTypes);
            OpenDocCommand = new DelegateCommand(OpenDoc);
        }

        public InstantPrizeViewModel InstantPrizeViewModel { get; }

        public ICommand OpenDocCommand { get; }

        public ObservableCollection<ItemViewModel<MissionType>> MissionTypes { get; }

        /// <summary>
        /// Init only appends rows and never clears them, so each instance serves one Create, Edit
        /// or View call.
        /// </summary>
        public ObservableCollection<MissionNameViewModel> Names { get; } = new ObservableCollection<MissionNameViewModel>();

        public string Caption
        {
            get => caption;
            private set => SetPropertyValue(ref caption, value);
        }

        /// <summary>
        /// True while a new mission is being created, the only time its type can be chosen.
        /// </summary>
        public bool IsCreateMode
        {
            get => isCreateMode;
            private set => SetPropertyValue(ref isCreateMode, value);
        }

        public int MaxHitsPerParticipant
        {
            get => maxHitsPerParticipant;
            set => SetPropertyValue(ref maxHitsPerParticipant, value);
        }

        /// <summary>
        /// Choosing a type replaces the editor of the type's own settings with a new one.
        /// </summary>
        public MissionType? SelectedMissionType
        {
            get => selectedMissionType;
            set
            {
                // A new editor is built only when the value actually changes and is not null.
                // Reselecting the same type keeps the current editor and its input, while
                // switching types discards them.
                if (SetPropertyValue(ref selectedMissionType, value) && value.HasValue)
                {
                    DetailsViewModel = CreateDetailsViewModel(value.Value);
                }
            }
        }

        public IMissionDetailsViewModel DetailsViewModel
        {
            get => detailsViewModel;
            private set => SetPropertyValue(ref detailsViewModel, value);
        }

        /// <summary>
        /// Opens an empty mission of the first type.
        /// </summary>
        public void Create(MissionBasedContestBean missionBean)
        {
            // Init must run first, because building the editor for the selected type needs the
            // bean it stores.
            Init(missionBean, "New mission");
            IsCreateMode = true;
            // This selection creates the first editor. mission stays null, so Save will create a
            // new mission.
            SelectedMissionType = MissionTypes.First().Key;
        }

        /// <summary>
        /// Opens the mission for changes; a mission that is not editable keeps its type's own
        /// settings read-only.
        /// </summary>
        public void Edit(Mission missionToEdit, bool editable, MissionBasedContestBean missionBean)
        {
            Init(missionBean, "Edit mission");
            // Load replaces the editor through the type selection, so the editable flags are set
            // after it, on the editor that will be shown.
            Load(missionToEdit);
            DetailsViewModel.IsMissionEditable = editable;
            DetailsViewModel.SetReadOnly(!editable);
        }

        /// <summary>
        /// Opens the mission read-only.
        /// </summary>
        public void View(Mission missionToView, MissionBasedContestBean missionBean)
        {
            Init(missionBean, "View mission");
            Load(missionToView);
            // Besides the settings editor, the window itself and the instant prize become
            // read-only; this also makes Save return at once.
            IsReadOnly = true;
            InstantPrizeViewModel.IsReadOnly = true;
            DetailsViewModel.IsMissionEditable = false;
            DetailsViewModel.SetReadOnly(true);
        }

        private void Init(MissionBasedContestBean missionBean, string windowCaption)
        {
            bean = missionBean;
            Caption = windowCaption;
            // The instant prize editor is prepared from the contest's bonus settings before Load
            // puts any prize into it.
            InstantPrizeViewModel.Init(missionBean.InstantPrizeBonusSettingsBean);
            // Rows follow the session's language order; with three languages, the window starts
            // with three empty name rows.
            foreach (var language in sessionData.Languages)
            {
                Names.Add(new MissionNameViewModel(language));
            }
        }

        private void Load(Mission missionToLoad)
        {
            mission = missionToLoad;
            // Setting the type builds the editor; the name loop runs next, and SetMission at the
            // end of Load then hands that editor the mission.
            SelectedMissionType = missionToLoad.MissionType;
            foreach (MissionName name in missionToLoad.Names)
            {
                // Rows are matched by language code, so a name in a session language fills that
                // language's existing row.
                var nameViewModel = Names.FirstOrDefault(viewModel => viewModel.Language.Code.Equals(name.LanguageCode));
                if (nameViewModel == null)
                {
                    // A language the server no longer offers still keeps its name.
                    nameViewModel = new MissionNameViewModel(new Language(name.LanguageCode, name.LanguageCode.Code));
                    // The extra row uses the code itself as the language name and comes after the
                    // session languages.
                    Names.Add(nameViewModel);
                }

                nameViewModel.Name = name.Name;
            }

            MaxHitsPerParticipant = missionToLoad.MaxHitsPerParticipant;
            InstantPrizeViewModel.SetInstantPrize(missionToLoad.InstantPrize);
            // Must come after the type selection above, which made the editor that receives the
            // mission.
            DetailsViewModel.SetMission(missionToLoad);
        }

        private IMissionDetailsViewModel CreateDetailsViewModel(MissionType missionType)
        {
            // Each call makes a fresh editor. Init gives it the contest bean, and it starts out
            // editable, which Edit and View may then change.
            IMissionDetailsViewModel viewModel = missionDetailsViewModelsFactory.Create(missionType);
            viewModel.Init(bean);
            viewModel.IsMissionEditable = true;
            return viewModel;
        }

        private void OpenDoc()
        {
            // Nothing opens while no editor exists. The page address comes from the contest bean,
            // the page object from the editor.
            DetailsViewModel?.WebDocPage.Open(bean.WebDocPageUrl);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only the Names property is checked. The mission needs at least one non-blank name in
            // some language, and names made only of spaces count as empty.
            if (propertyName == nameof(Names) && Names.All(name => string.IsNullOrWhiteSpace(name.Name)))
            {
                yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY, false);
            }
        }

        /// <summary>
        /// A new mission is built by its type's editor from the names, then takes the rest of the
        /// settings like an edited one. Viewing saves nothing.
        /// </summary>
        protected override void Save()
        {
            // Viewing stops here, before anything is built or sent.
            if (IsReadOnly)
            {
                return;
            }

            // Blank rows are dropped and the rest are trimmed. For example, rows holding " Hands "
            // and "   " yield just "Hands".
            List<MissionName> names = Names.Where(name => !string.IsNullOrWhiteSpace(name.Name))
                                           .Select(name => new MissionName(name.Language.Code, name.Name.Trim()))
                                           .ToList();
            // mission is null only after Create, because Edit and View set it through Load.
            if (mission == null)
            {
                mission = DetailsViewModel.CreateMission(names);
            }
            else
            {
                mission.SetNames(names);
            }

            // SaveMission runs for new and loaded missions alike, so the editor writes its
            // settings even right after CreateMission.
            DetailsViewModel.SaveMission(mission);
            mission.MaxHitsPerParticipant = MaxHitsPerParticipant;
            mission.InstantPrize = InstantPrizeViewModel.Save();
            // An edited mission goes out as the same object that was passed to Edit, changed in
            // place.
            messenger.Send(new MissionSavedMessage(mission));
        }
    }
}
