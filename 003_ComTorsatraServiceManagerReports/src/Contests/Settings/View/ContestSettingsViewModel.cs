/*
 * Runs an editor for one contest setting, driven by the bean given to Init. Init subscribes to the
 * bean's OnLoad and OnSave events, initializes every parameters view model and the other child
 * view models, and applies a contest type. Load only raises IsLoading. The bean's OnLoad callback
 * then fills in defaults and, except in create mode, copies the stored ContestSetting into the
 * children. Save copies the children back into bean.ContestSetting and invokes bean.Save, whose
 * answer comes back through OnSaved. Validate marks the tab that is not shown when it alone holds
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.InstantPrizes.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedMultiSelectorControl;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedSingleSelectorControl;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View
{
    internal class ContestSettingsViewModel : AsyncValidateSaveViewModel, ILoadViewModel
    {
        /// <summary>
        /// One parameters view model per contest type. Init, SetData and SetDefault reach all of
        /// them, but only the one for the selected type is exposed as ParametersViewModel; a type
        /// with no entry makes GetParametersViewModel throw.
        /// </summary>
        private readonly IReadOnlyDictionary<ContestType, ContestParametersViewModel> contestParametersViewModels;
        /// <summary>
        /// Assigned only in Init; the doc commands, OnLoad and Save all read it, so Init must run
        /// before any of them.
        /// </summary>
        private ContestSettingBean bean;

        private int selectedIndex;
        private bool showInactiveTabError;
        private ContestParametersViewModel parametersViewModel;

        public ContestSettingsViewModel(FinalPrizesViewModel finalPrizesViewModel,
            GroupedMultiSelectViewModel<string> facesViewModel,
            IReadOnlyDictionary<ContestType, ContestParametersViewModel> contestParametersViewModels,
            IReadOnlyCollection<string> timeZoneIds, IMessenger messenger)
        {
            this.contestParametersViewModels = contestParametersViewModels;

            LocalizedContentViewModel = new ContestContentViewModel();
            ContestTypeViewModel = new GroupedSingleSelectViewModel<ContestType>();
            // After Init, a new choice in the type selector swaps ParametersViewModel and updates
            // final prizes and schedule through SelectContestType.
            ContestTypeViewModel.SelectedItemChanged += SelectContestType;
            FinalPrizesViewModel = finalPrizesViewModel;
            ScheduleViewModel = new ScheduleViewModel(timeZoneIds, messenger);
            RestrictionsViewModel = new RestrictionsViewModel(facesViewModel);

            // Any access rule change recomputes whether hiding by player filter can be offered.
            messenger.Register<AccessRuleChangedMessage>(this, OnPlayerFilterChanged);

            OpenRegistrationRequiredDocCommand = new DelegateCommand(OpenRegistrationRequiredDoc);
            OpenContestPrizesStartDocCommand = new DelegateCommand(OpenContestPrizesStartDoc);
            OpenSelectedParametersOverviewDocCommand = new DelegateCommand(OpenSelectedParametersOverviewDoc);
            OpenScheduleDocCommand = new DelegateCommand(OpenScheduleDoc);
            OpenRestrictionsAndHidingDocCommand = new DelegateCommand(OpenRestrictionsAndHidingDoc);
        }

        public ICommand OpenRegistrationRequiredDocCommand { get; }
        public ICommand OpenContestPrizesStartDocCommand { get; }
        public ICommand OpenSelectedParametersOverviewDocCommand { get; }
        public ICommand OpenScheduleDocCommand { get; }
        public ICommand OpenRestrictionsAndHidingDocCommand { get; }
        public ContestContentViewModel LocalizedContentViewModel { get; }
        public GroupedSingleSelectViewModel<ContestType> ContestTypeViewModel { get; }

        private string caption;
        public string Caption
        {
            get => caption;
            private set => SetPropertyValue(ref caption, value);
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                // The tab-switch handler runs only when the index really changes, so setting the
                // same tab again keeps an existing inactive-tab error.
                if (SetPropertyValue(ref selectedIndex, value))
                {
                    OnSelectedIndexChanged();
                }
            }
        }

        public bool ShowInactiveTabError
        {
            get => showInactiveTabError;
            set => SetPropertyValue(ref showInactiveTabError, value);
        }

        /// <summary>
        /// Holds no state of its own; reads and writes go straight to the type selector's key.
        /// </summary>
        private ContestType SelectedContestType
        {
            get => ContestTypeViewModel.SelectedKey;
            set => ContestTypeViewModel.SelectedKey = value;
        }

        public ContestParametersViewModel ParametersViewModel
        {
            get => parametersViewModel;
            set => SetPropertyValue(ref parametersViewModel, value);
        }

        private FinalPrizesViewModel finalPrizesViewModel;
        public FinalPrizesViewModel FinalPrizesViewModel
        {
            get => finalPrizesViewModel;
            set => SetPropertyValue(ref finalPrizesViewModel, value);
        }

        private ScheduleViewModel scheduleViewModel;
        public ScheduleViewModel ScheduleViewModel
        {
            get => scheduleViewModel;
            set => SetPropertyValue(ref scheduleViewModel, value);
        }

        private RestrictionsViewModel restrictionsViewModel;
        public RestrictionsViewModel RestrictionsViewModel
        {
            get => restrictionsViewModel;
            set => SetPropertyValue(ref restrictionsViewModel, value);
        }

        private bool registrationRequired;
        public bool RegistrationRequired
        {
            get => registrationRequired;
            set => SetPropertyValue(ref registrationRequired, value);
        }

        private bool isCreateMode;
        public bool IsCreateMode
        {
            get => isCreateMode;
            set => SetPropertyValue(ref isCreateMode, value);
        }

        private bool isEditMode;
        public bool IsEditMode
        {
            get => isEditMode;
            set => SetPropertyValue(ref isEditMode, value);
        }

        private bool isCloneMode;
        public bool IsCloneMode
        {
            get => isCloneMode;
            set => SetPropertyValue(ref isCloneMode, value);
        }

        private bool enableNow;
        public bool EnableNow
        {
            get => enableNow;
            set
            {
                // Only a real change is passed on to the schedule's period view model.
                if (SetPropertyValue(ref enableNow, value))
                {
                    OnEnableNowChanged();
                }
            }
        }

        private void OnEnableNowChanged()
        {
            ScheduleViewModel.PeriodViewModel.OnEnableNowChanged(EnableNow);
        }

        private void OnPlayerFilterChanged(AccessRuleChangedMessage message)
        {
            // True only when the current parameters view model has a player filter with a rule
            // selected; a type without a player filter gives false.
            RestrictionsViewModel.VisibleOnlyByPlayerFilterEnabled =
                ParametersViewModel is IPlayersFilterViewModelContainer c && c.AccessRulesViewModel.IsNotNullSelectedItem;
        }

        private void OpenRegistrationRequiredDoc()
        {
            // Each doc command opens a fixed page, or for parameters the selected type's DocLink,
            // against bean.WebDocPageUrl.
            WebDocPages.DOCS_URL_CONTESTS_OPTIN_START.Open(bean.WebDocPageUrl);
        }

        private void OpenContestPrizesStartDoc()
        {
            WebDocPages.DOCS_URL_CONTESTS_PRIZES_START.Open(bean.WebDocPageUrl);
        }

        private void OpenSelectedParametersOverviewDoc()
        {
            ParametersViewModel.DocLink.Open(bean.WebDocPageUrl);
        }

        private void OpenScheduleDoc()
        {
            WebDocPages.DOCS_URL_CONTEST_SCHEDULE.Open(bean.WebDocPageUrl);
        }

        private void OpenRestrictionsAndHidingDoc()
        {
            WebDocPages.DOCS_URL_CONTEST_HIDE.Open(bean.WebDocPageUrl);
        }

        /// <summary>
        /// Unlisted operation types throw instead of leaving the window without a caption.
        /// </summary>
        private static string GetCaption(OperationType operationType)
        {
            switch (operationType)
            {
                case OperationType.Create:
                    return Resources.CREATE_CONTEST_SETTING;
                case OperationType.Edit:
                    return Resources.EDIT_CONTEST_SETTING;
                case OperationType.Clone:
                    return Resources.CLONE_CONTEST_SETTING;
                default:
                    throw new ArgumentOutOfRangeException(nameof(operationType),
                        $"Cant find caption for operation type: {operationType}");
            }
        }

        /// <summary>
        /// Order matters: the bean and its events are stored first, every parameters view model is
        /// initialized, then the type selector is filled and a type applied, and only after that
        /// are final prizes, schedule and restrictions initialized.
        /// </summary>
        public void Init(ContestSettingBean bean)
        {
            this.bean = bean;
            bean.OnLoad += OnLoad;
            bean.OnSave += OnSaved;

            Caption = GetCaption(bean.OperationType);

            foreach (ContestParametersViewModel viewModel in contestParametersViewModels.Values)
            {
                viewModel.Init(bean);
                if (viewModel is IInstantPrizesPaymentDetailsViewModelContainer viewModelContainer)
                {
                    viewModelContainer.InstantPrizesPaymentDetailsViewModel.Init(bean);
                }
            }
            
            LocalizedContentViewModel.Init(bean);
            // The selector must hold the bean's groups before a key can be set or the first entry
            // chosen.
            ContestTypeViewModel.Init(bean.ContestGroups);
            if (bean.ContestType.HasValue)
            {
                SelectedContestType = bean.ContestType.Value;
            }
            else
            {
                // With no type on the bean, the first entry of the selector becomes the type.
                ContestTypeViewModel.SelectFirst();
            }

            // Applied explicitly so that ParametersViewModel is set whether or not the selector
            // raised SelectedItemChanged above.
            SelectContestType(SelectedContestType);

            FinalPrizesViewModel.Init(bean);
            ScheduleViewModel.Init(bean);
            RestrictionsViewModel.Init(bean);
        }

        /// <summary>
        /// Resets every parameters view model, not just the selected one. Setting EnableNow to
        /// false also pushes false to the schedule period when it was true.
        /// </summary>
        private void SetDefault()
        {
            foreach (ContestParametersViewModel contestParametersViewModel in contestParametersViewModels.Values)
            {
                contestParametersViewModel.SetDefault(bean);
            }
            
            EnableNow = false;
            FinalPrizesViewModel.SetDefault();
            ScheduleViewModel.SetDefault();
            RestrictionsViewModel.SetDefault();
        }

        /// <summary>
        /// Switching tabs drops the inactive-tab flag and its validation error.
        /// </summary>
        private void OnSelectedIndexChanged()
        {
            ShowInactiveTabError = false;
            ClearErrors(nameof(ShowInactiveTabError));
        }

        /// <summary>
        /// The parameters view model is looked up by SelectedContestType, while the argument drives
        /// visibility. For example, Scl leaves final prizes visible with IsScl true, and Lottery or
        /// Unknown hides them.
        /// </summary>
        private void SelectContestType(ContestType contestType)
        {
            ParametersViewModel = GetParametersViewModel();
            // A type that does not allow registration forces RegistrationRequired off.
            if (!ParametersViewModel.RegistrationRequiredEnabled)
            {
                RegistrationRequired = false;
            }

            FinalPrizesViewModel.IsVisible = contestType != ContestType.Unknown && contestType != ContestType.Lottery;
            FinalPrizesViewModel.IsScl = contestType == ContestType.Scl;
            
            ScheduleViewModel.SetContestType(contestType);
        }

        /// <summary>
        /// IsLoading is cleared even when loading failed; in that case nothing else changes. Create
        /// mode stops after config and defaults, while edit and clone go on to copy the stored
        /// setting.
        /// </summary>
        private void OnLoad(bool isLoaded)
        {
            IsLoading = false;
            
            if (!isLoaded)
            {
                return;
            }

            SetData(bean.ContestEditorConfig);
            SetDefault();

            IsCreateMode = bean.OperationType == OperationType.Create;
            IsEditMode = bean.OperationType == OperationType.Edit;
            IsCloneMode = bean.OperationType == OperationType.Clone;
            if (IsCreateMode)
            {
                return;
            }

            ContestSetting contestSetting = bean.ContestSetting;
            // A stored type of Unknown makes the whole editor and its parameters and restrictions
            // read-only.
            if (contestSetting.ContestType == ContestType.Unknown)
            {
                IsReadOnly = true;
                ParametersViewModel.SetReadOnly();
                RestrictionsViewModel.SetReadOnly();
            }
            
            // The type is switched before SetParameters so the stored parameters go into the view
            // model for that type.
            if (SelectedContestType != contestSetting.ContestType)
            {
                SelectedContestType = contestSetting.ContestType;
                SelectContestType(SelectedContestType);
            }

            ParametersViewModel.SetParameters(contestSetting.ContestSettingParameters);
            
            // Only types whose parameters view model carries instant prize details receive the
            // stored instant prize.
            if (ParametersViewModel is IInstantPrizesPaymentDetailsViewModelContainer viewModelContainer)
            {
                viewModelContainer.InstantPrizesPaymentDetailsViewModel.SetInstantPrize(contestSetting.InstantPrize);
            }

            LocalizedContentViewModel.SetContent(contestSetting);
            FinalPrizesViewModel.OnLoad();
            ScheduleViewModel.OnLoad();
            RestrictionsViewModel.OnLoad(contestSetting);
            
            // Applies only to a one-time schedule edited while a contest exists. ReadyToPay locks
            // parameters and restrictions but leaves final prizes editable; Paying or Completed
            // lock all three.
            if (contestSetting.Schedule.Type == ContestSchedulePeriod.OnlyOnce && IsEditMode && contestSetting.CurrentContest != null)
            {
                ContestStatus status = contestSetting.CurrentContest.Status;
                if (status == ContestStatus.ReadyToPay || status == ContestStatus.Paying || status == ContestStatus.Completed)
                {
                    ParametersViewModel.SetReadOnly();
                    RestrictionsViewModel.SetReadOnly();
                }

                if (status == ContestStatus.Paying || status == ContestStatus.Completed)
                {
                    FinalPrizesViewModel.SetReadOnly();
                }
            }
            
            // The rule selection follows the parameters' read-only state, so it has to come after
            // every SetReadOnly call above.
            if (ParametersViewModel is IGamesFilterViewModelContainer gamesFilterViewModelContainer)
            {
                AccessRuleSingleSelectionViewModel accessRulesViewModel =
                    gamesFilterViewModelContainer.GamesFilterViewModel.AccessRulesViewModel;
                accessRulesViewModel.SelectedKey = contestSetting.GamesFilterRuleGuid;
                accessRulesViewModel.IsReadOnly = ParametersViewModel.IsReadOnly;
            }
            
            if (ParametersViewModel is IPlayersFilterViewModelContainer playersFilterViewModelContainer)
            {
                AccessRuleSingleSelectionViewModel accessRulesViewModel = playersFilterViewModelContainer.AccessRulesViewModel;
                accessRulesViewModel.SelectedKey = contestSetting.PlayersFilterRuleGuid;
                accessRulesViewModel.IsReadOnly = ParametersViewModel.IsReadOnly;
            }
            
            // EnableNow is set after ScheduleViewModel.OnLoad, so a change reaches a period view
            // model that is already loaded.
            RegistrationRequired = contestSetting.RegistrationRequired;
            EnableNow = contestSetting.Status == ContestSettingStatus.Enabled;
            // A setting without an Id leaves SettingId null.
            SettingId = contestSetting.Id?.ToString();
            // The indexer throws if the dictionary has no entry for the setting's status.
            SettingStatus = bean.ContestStatusesDictionary[contestSetting.Status];
        }

        /// <summary>
        /// Raises the busy flag only; the bean later reports the result through OnLoad, which
        /// clears it.
        /// </summary>
        public void Load()
        {
            IsLoading = true;
        }

        private void SetData(ContestEditorConfig contestEditorConfig)
        {
            foreach (ContestParametersViewModel contestParametersViewModel in contestParametersViewModels.Values)
            {
                contestParametersViewModel.SetData(contestEditorConfig);
            }
        }

        /// <summary>
        /// Content without any language stops saving with a message, before the setting is touched
        /// and while saving stays enabled.
        /// </summary>
        protected override Task Save()
        {
            if (!LocalizedContentViewModel.IsFilledAtLeastOneLanguage)
            {
                MessageHelper.ShowErrorMessage("Please fill content for at least one language.");
                return Task.CompletedTask;
            }

            ContestSetting contestSetting = bean.ContestSetting;
            // Children write into the same ContestSetting object held by the bean, which bean.Save
            // then acts on.
            contestSetting.ContestType = SelectedContestType;
            contestSetting.ContestSettingParameters = ParametersViewModel.Save();

            if (ParametersViewModel is IInstantPrizesPaymentDetailsViewModelContainer viewModelContainer)
            {
                contestSetting.InstantPrize = viewModelContainer.InstantPrizesPaymentDetailsViewModel.Save();
            }
            
            FinalPrizesViewModel.Save();
            LocalizedContentViewModel.Save(contestSetting);
            ScheduleViewModel.Save();
            RestrictionsViewModel.Save(contestSetting);
            contestSetting.Status = EnableNow ? ContestSettingStatus.Enabled : ContestSettingStatus.Disabled;
            // A type without a games or players filter clears the stored rule, so changing the
            // type does not keep a rule from the previous one.
            if (ParametersViewModel is IGamesFilterViewModelContainer gamesFilterViewModelContainer)
            {
                contestSetting.GamesFilterRuleGuid = gamesFilterViewModelContainer.GamesFilterViewModel.AccessRulesViewModel.SelectedKey;
            }
            else
            {
                contestSetting.GamesFilterRuleGuid = null;
            }
            
            if (ParametersViewModel is IPlayersFilterViewModelContainer playersFilterViewModelContainer)
            {
                contestSetting.PlayersFilterRuleGuid = playersFilterViewModelContainer.AccessRulesViewModel.SelectedKey;
            }
            else
            {
                contestSetting.PlayersFilterRuleGuid = null;
            }
            contestSetting.RegistrationRequired = RegistrationRequired;
            // True only when the parameters view model is a CashDropV2ViewModel whose flag is set;
            // every other type gives false.
            bean.IsPrizeDropNumberChanged = ParametersViewModel is CashDropV2ViewModel {IsPrizeDropNumberChanged: true};
            bean.IsStartNotFromPeriodBeginning = ScheduleViewModel.PeriodViewModel.IsStartNotFromPeriodBeginning();
            // Saving is disabled while bean.Save runs; OnSaved turns it back on when the server
            // refuses. With no Save handler, nothing is persisted.
            SaveEnabled = false;
            bean.Save?.Invoke();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The bean's answer to a save: a saved setting closes the editor, a refused one may be saved
        /// again.
        /// </summary>
        private void OnSaved(bool isSaved)
        {
            // Saving stays disabled after a success and is turned back on after a refusal, before
            // the result goes to OnSave.
            SaveEnabled = !isSaved;
            OnSave(isSaved);
        }

        /// <summary>
        /// When the base check passes this returns true at once. Otherwise it always returns false,
        /// and may also mark the hidden tab. Example: on tab 0 with valid parameters but an invalid
        /// schedule, the error reads "There are errors in schedule". Any index other than 0 or 1
        /// marks nothing.
        /// </summary>
        public override bool Validate()
        {
            if (base.Validate())
            {
                return true;
            }

            // Restrictions count toward the schedule tab, not the general settings tab.
            bool isSchedulerValid = ScheduleViewModel.IsValid && RestrictionsViewModel.IsValid;
            switch (SelectedIndex)
            {
                case 0:
                    if (ParametersViewModel.IsValid && !isSchedulerValid)
                    {
                        ShowInactiveTabError = true;
                        Validate(nameof(ShowInactiveTabError));
                    }

                    break;

                case 1:
                    if (isSchedulerValid && !ParametersViewModel.IsValid)
                    {
                        ShowInactiveTabError = true;
                        Validate(nameof(ShowInactiveTabError));
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Yields an error only for ShowInactiveTabError while it is true, worded after the tab now
        /// shown; every other property yields none.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(ShowInactiveTabError))
            {
                if (ShowInactiveTabError)
                {
                    switch (SelectedIndex)
                    {
                        case 0:
                            yield return new ValidationError("There are errors in schedule");
                            break;

                        case 1:
                            yield return new ValidationError("There are errors in general settings");
                            break;
                    }
                }
            }
        }

        private string settingId;
        public string SettingId
        {
            get => settingId;
            set => SetPropertyValue(ref settingId, value);
        }

        private string settingStatus;
        public string SettingStatus
        {
            get => settingStatus;
            set => SetPropertyValue(ref settingStatus, value);
        }
        
        /// <summary>
        /// Throws when the dictionary given to the constructor has no entry for the selected type.
        /// </summary>
        private ContestParametersViewModel GetParametersViewModel()
        {
            if (contestParametersViewModels.ContainsKey(SelectedContestType))
            {
                return contestParametersViewModels[SelectedContestType];
            }

            throw new ArgumentOutOfRangeException(nameof(SelectedContestType),
                $"Cant found contest parameters view model for content type: {SelectedContestType}");
        }
    }
}
