/*
 * Backs the mission-based contest settings page: it turns saved parameters into a list of mission
 * rows, lets the user add, edit, remove or pause missions, and writes the rows back into a
 * parameters object on save. Init must run before SetData and SetParameters because it stores the
 * contest bean that both of them use. Adding and editing go through the navigation service. The
 * edited mission comes back as a MissionSavedMessage, which either refreshes its existing row or
 * appends a new one. Every change to the row collection re-validates Missions, so an empty list is
 * reported at once.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common.View;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.View
{
    internal class MissionBasedViewModel : ContestParametersViewModel, IPlayersFilterViewModelContainer
    {
        private readonly DialogService dialogService;
        private readonly MissionNavigationService navigationService;
        private readonly BLSessionData sessionData;

        /// <summary>
        /// Mission-based part of the contest bean, assigned in Init; rows and commands read its
        /// bonus settings, currencies and doc page URL from here.
        /// </summary>
        private MissionBasedContestBean bean;
        /// <summary>
        /// True only while the contest is being set up or cloned; rows loaded in SetParameters take
        /// this as their Editable flag.
        /// </summary>
        private bool editable;
        private bool hideLeaderboard;
        private ObservableCollection<MissionRowViewModel> missions;
        private MissionRowViewModel selectedMission;

        public MissionBasedViewModel(
            AccessRuleSingleSelectionViewModel playersFilterViewModel, 
            MissionNavigationService navigationService, 
            IMessenger messenger,
            DialogService dialogService,
            BLSessionData sessionData)
        {
            this.navigationService = navigationService;
            this.dialogService = dialogService;
            this.sessionData = sessionData;
            AccessRulesViewModel           = playersFilterViewModel;
            missions                       = new ObservableCollection<MissionRowViewModel>();
            // Subscribed before any row is added, so every Add and Remove, including those made in
            // SetParameters, triggers validation of Missions.
            missions.CollectionChanged    += OnMissionsCollectionChanged;

            OpenHideLeaderboardDocCommand = new DelegateCommand(OpenHideLeaderboardDoc);
            AddMissionCommand             = new DelegateCommand(AddMission);
            EditMissionCommand            = new DelegateCommand(EditMission);
            ActionCommand                 = new DelegateCommand(Action);

            // Missions saved in the editor arrive here as messages rather than as return values
            // from the navigation service.
            messenger.Register<MissionSavedMessage>(this, OnMissionSaved);
        }
        
        #region Properties

        public AccessRuleSingleSelectionViewModel AccessRulesViewModel { get; }
        public ICommand OpenHideLeaderboardDocCommand { get; }
        public ICommand AddMissionCommand { get; }
        public ICommand EditMissionCommand { get; }
        public ICommand ActionCommand { get; }

        public bool HideLeaderboard
        {
            get { return hideLeaderboard; }
            set { SetPropertyValue(ref hideLeaderboard, value); }
        }

        public ObservableCollection<MissionRowViewModel> Missions
        {
            get { return missions; }
            set { SetPropertyValue(ref missions, value); }
        }

        public MissionRowViewModel SelectedMission
        {
            get { return selectedMission; }
            set { SetPropertyValue(ref selectedMission, value); }
        }

        public override WebDocPage DocLink => WebDocPages.DOCS_URL_CONTESTS_MB_START;

        #endregion

        #region ContestParametersViewModel implementation

        public override void Init(ContestSettingBean bean)
        {
            base.Init(bean);
            // Setup or Clone gives true; any other operation type, such as View, gives false.
            editable = bean.OperationType == OperationType.Setup || bean.OperationType == OperationType.Clone;
            this.bean = bean.MissionBasedContestBean;
        }

        public override void SetData(ContestEditorConfig contestEditorConfig)
        {
            bean.Config = contestEditorConfig.SclGameTypeConfigs;

            // In read-only mode the currencies bean is forced to View as well, so it matches the
            // page's mode.
            if (IsReadOnly)
            {
                bean.CurrenciesBean.OperationType = OperationType.View;
            }
        }

        public override void SetParameters(ContestSettingParameters contestSettingParameters)
        {
            // The cast throws InvalidCastException if another parameters type is passed in.
            MissionBasedContestSettingParameters contestParameters = (MissionBasedContestSettingParameters)contestSettingParameters;
            HideLeaderboard                                        = contestParameters.HideLeaderboard;

            // Rows are appended to the current collection rather than replacing it, so each call
            // adds its missions after any rows already present.
            foreach (Mission mission in contestParameters.Missions)
            {
                MissionRowViewModel row = new MissionRowViewModel(mission, editable);
                SetMissionDescription(mission, row);
                Missions.Add(row);
            }
        }

        private void SetMissionDescription(Mission mission, MissionRowViewModel row)
        {
            // Setting Hidden on the row also writes the value back to the mission when it changes.
            row.Hidden = mission.Hidden;
            // Uses the name in the default language. SingleOrDefault
            // throws if two names match, and First throws if the mission has no names at all.
            var missionName = mission.Names.SingleOrDefault(name => name.LanguageCode.Equals(sessionData.Options.DefaultLanguageCode)) ??
                       mission.Names.First();
            row.Description = missionName.Name;
            BonusSettingsData bonusSettingsData = bean.InstantPrizeBonusSettingsBean.BonusSettingsData;
            // Builds the row's prize description from the mission's instant prize and the bean's
            // bonus settings.
            row.Init(mission.InstantPrize, bonusSettingsData);
        }

        #endregion

        #region Commands

        private void OpenHideLeaderboardDoc()
        {
            WebDocPages.DOCS_URL_HOW_TO_CREATE_MB_CONTEST.Open(bean.WebDocPageUrl);
        }

        private void AddMission()
        {
            navigationService.Create(bean);
        }

        private void EditMission()
        {
            // In read-only mode the mission opens for viewing only; otherwise the row's Editable
            // flag is passed to the editor. Both paths expect a selected mission.
            if (IsReadOnly)
            {
                navigationService.View(SelectedMission.Mission, bean);
                return;
            }

            navigationService.Edit(SelectedMission.Mission, SelectedMission.Editable, bean);
        }

        private void OnMissionSaved(MissionSavedMessage message)
        {
            Mission mission = message.Mission;
            // Rows are matched with == on the Mission object, so a mission edited in place updates
            // the row it already has.
            MissionRowViewModel row = Missions.FirstOrDefault(viewModel => viewModel.Mission == mission);

            // No match means a mission that came from AddMission. It gets an editable row whatever
            // the page's own editable flag is.
            if (row == null)
            {
                row = new MissionRowViewModel(mission, true);
                Missions.Add(row);
            }
            
            SetMissionDescription(mission, row);
        }


        private void Action()
        {
            // Editable rows are removed after confirmation. Non-editable rows toggle their paused
            // state instead, so a mission that can't be deleted can still be stopped and resumed.
            if (SelectedMission.Editable)
            {
                RemoveMission();

                return;
            }

            PauseMission();
        }

        private void RemoveMission()
        {
            string message = string.Format(Resources.Q_DELETE_MISSION, SelectedMission.Description);

            if (!dialogService.ShowQuestionMessage(message, Resources.DELETE_MISSION))
            {
                return;
            }

            Missions.Remove(SelectedMission);
        }

        private void PauseMission()
        {
            SelectedMission.Pause();
        }
        #endregion


        #region Save

        public override ContestSettingParameters Save()
        {
            // Each row first copies its points and paused state into its Mission, so the list
            // built below carries the edited values; without this loop the original values would
            // be returned.
            foreach (MissionRowViewModel row in missions)
            {
                row.Save();
            }

            // Select keeps the row order, so missions are saved in the order shown.
            List<Mission> list = missions.Select(row => row.Mission)
                                         .ToList();
            return new MissionBasedContestSettingParameters(HideLeaderboard, list);
        }
        #endregion

        #region Validation

        private void OnMissionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Validate(nameof(Missions));
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Missions))
            {
                // Only an empty list fails; a single mission, even a hidden one, passes.
                if (!Missions.Any())
                {
                    yield return new ValidationError("No missions specified. Click 'Add mission' above to add new one.", false);
                }
            }
        }

        #endregion
    }
}
