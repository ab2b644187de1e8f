/*
 * Drives the live tournament settings window by combining a general and a schedule child view
 * model that share one bean. Load sets the mode, status, satellite flag and caption from the bean.
 * SetTournamentSetting hands one setting object to both children, and Init then copies values from
 * it and adds the setting's name and id to the caption. Save has the children write back first and
 * then saves the bean. The calls must come in this order: SetTournamentSetting before Init or
 * Save, because both read tournamentSetting, and Load before Init, because Init extends the
 * caption that Load builds. Validation points out errors sitting on the tab that is not shown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.Schedule;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

// ReSharper disable UnassignedGetOnlyAutoProperty

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View
{
    internal class LiveTournamentSettingViewModel : AsyncSaveViewModel, ILoadViewModel
    {
        private readonly LiveTournamentSettingBean bean;

        private string caption;
        private bool enableNow;
        private bool isCreateMode;
        private bool isSatellite;
        private int selectedIndex;
        private BLBaseGUID settingId;
        private bool showInactiveTabError;
        private string statusName;
        private BLBaseTournamentSetting tournamentSetting;

        public LiveTournamentSettingViewModel(IMessenger messenger, ServerFormatProvider provider, LiveTournamentSettingBean bean)
        {
            this.bean = bean;
            // The bean gets this view model's OnSave as its save callback, so a save started
            // through the bean goes back into this view model.
            bean.OnSave = OnSave;
            // Both children get the same bean as this view model, so all three read and write one
            // shared state.
            LiveTournamentSettingGeneralViewModel = new LiveTournamentSettingGeneralViewModel(provider, bean);
            LiveTournamentSettingScheduleViewModel = new LiveTournamentSettingScheduleViewModel(messenger, bean);
            OpenDocCommand = new DelegateCommand(OpenDoc);
            // Index 0 is the general tab: ValidateProperty's case 0 reports errors in the
            // schedule, which is the other tab.
            SelectedIndex = 0;
        }

        /// <summary>
        /// Selected tab index. A real change clears any warning about errors on the inactive tab.
        /// </summary>
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (SetPropertyValue(ref selectedIndex, value))
                {
                    OnSelectedIndex();
                }
            }
        }

        public string Caption
        {
            get => caption;
            set => SetPropertyValue(ref caption, value);
        }

        public ICommand OpenDocCommand { get; }

        public bool ShowInactiveTabError
        {
            get => showInactiveTabError;
            set => SetPropertyValue(ref showInactiveTabError, value);
        }

        public bool IsCreateMode
        {
            get => isCreateMode;
            set => SetPropertyValue(ref isCreateMode, value);
        }

        public string StatusName
        {
            get => statusName;
            set => SetPropertyValue(ref statusName, value);
        }

        public BLBaseGUID SettingId
        {
            get => settingId;
            set => SetPropertyValue(ref settingId, value);
        }

        public bool EnableNow
        {
            get => enableNow;
            set => SetPropertyValue(ref enableNow, value);
        }

        public LiveTournamentSettingGeneralViewModel LiveTournamentSettingGeneralViewModel { get; }
        public LiveTournamentSettingScheduleViewModel LiveTournamentSettingScheduleViewModel { get; }

        public bool IsSatellite
        {
            get => isSatellite;
            set => SetPropertyValue(ref isSatellite, value);
        }

        private void OpenDoc()
        {
            WebDocPages.DOCS_URL_POKER_LIVE_TOURNAMENT_START.Open(bean.WebDocPageUrl);
        }

        /// <summary>
        /// A warning about the other tab no longer holds after the user switches tabs, so both the
        /// flag and its validation error are cleared.
        /// </summary>
        private void OnSelectedIndex()
        {
            ShowInactiveTabError = false;
            ClearErrors(nameof(ShowInactiveTabError));
        }

        /// <summary>
        /// The children copy their fields into the shared setting before the bean saves, so the
        /// bean gets the edited values. SaveEnabled turns off before the save to stop a second
        /// save. All the work runs synchronously, so the task returned is already complete.
        /// </summary>
        protected override Task Save()
        {
            LiveTournamentSettingGeneralViewModel.Save();
            LiveTournamentSettingScheduleViewModel.Save();
            tournamentSetting.EnableNow = EnableNow;

            SaveEnabled = false;
            bean?.Save();

            return Task.CompletedTask;
        }

        /// <summary>
        /// One setting instance goes to both children and is stored here for Init and Save.
        /// </summary>
        public void SetTournamentSetting(BLBaseTournamentSetting setting)
        {
            tournamentSetting = setting;
            LiveTournamentSettingGeneralViewModel.SetTournamentSetting(setting);
            LiveTournamentSettingScheduleViewModel.SetTournamentSetting(setting);
        }

        /// <summary>
        /// Ends the loading state that Load turned on. Only the general child takes this data list.
        /// </summary>
        public void SetData(IReadOnlyList<string> tournamentSettingData)
        {
            IsLoading = false;
            LiveTournamentSettingGeneralViewModel.SetData(tournamentSettingData);
        }

        public void SetDefault()
        {
            EnableNow = false;
            LiveTournamentSettingGeneralViewModel.SetDefault();
            LiveTournamentSettingScheduleViewModel.SetDefault();
        }

        /// <summary>
        /// Runs after SetTournamentSetting and Load. The satellite flag comes from SeriesId only
        /// when the bean does not already mark a satellite, so a non-null SeriesId turns it on. The
        /// caption is not rebuilt here, so a flag change does not alter its wording.
        /// </summary>
        public void Init()
        {
            LiveTournamentSettingGeneralViewModel.Init();
            LiveTournamentSettingScheduleViewModel.Init();
            EnableNow = tournamentSetting.EnableNow;
            if (!bean.IsSatellite)
            {
                IsSatellite = tournamentSetting.SeriesId != null;
            }
            // Create and clone have no saved identity yet, so no id or name is added.
            if (IsCreateMode)
            {
                return;
            }
            SettingId = tournamentSetting.Guid;
            if (SettingId != null)
            {
                // For example, "Edit Live Tournament" with name Main and id 42 becomes "Edit Live
                // Tournament 'Main' #42". Setting a null id skips this.
                Caption += $" '{tournamentSetting.Name}' #{SettingId}";
            }
        }

        private static string GetCreateCaption(bool isSatellite)
        {
            return !isSatellite ? "Create Live Tournament" : "Create Poker Satellite Live Tournament";
        }

        private static string GetViewCaption(bool isSatellite)
        {
            return !isSatellite ? "View Live Tournament" : "View Poker Satellite Live Tournament";
        }

        private static string GetEditCaption(bool isSatellite)
        {
            return !isSatellite ? "Edit Live Tournament" : "Edit Poker Satellite Live Tournament";
        }

        private static string GetCloneCaption()
        {
            return "Clone Live Tournament";
        }

        /// <summary>
        /// Chooses the caption by operation type. Only clone ignores the satellite flag, and any
        /// other type throws TorsatraException.
        /// </summary>
        private string GetCaption()
        {
            var operationType = bean.OperationType;
            switch (operationType)
            {
                case OperationType.Create:
                    return GetCreateCaption(IsSatellite);
                case OperationType.Edit:
                    return GetEditCaption(IsSatellite);
                case OperationType.View:
                    return GetViewCaption(IsSatellite);
                case OperationType.Clone:
                    return GetCloneCaption();
                default:
                    throw new TorsatraException("Unsupported type: " + operationType);
            }
        }

        /// <summary>
        /// IsLoading stays true until SetData clears it. Clone counts as create mode, and only
        /// existing settings show a status. IsSatellite has to be set before GetCaption because the
        /// caption wording depends on it.
        /// </summary>
        public void Load()
        {
            IsLoading = true;
            IsCreateMode = bean.OperationType == OperationType.Create || bean.OperationType == OperationType.Clone;
            if (!IsCreateMode)
            {
                StatusName = bean.TournamentSettingStatus;
            }
            IsSatellite = bean.IsSatellite;
            Caption = GetCaption();
            LiveTournamentSettingGeneralViewModel.Load();
            LiveTournamentSettingScheduleViewModel.Load();
        }

        /// <summary>
        /// Fails whenever base validation fails. When the visible tab's child is valid and the
        /// hidden one is not, the flag is raised and validated so an error names the hidden tab. If
        /// both children are invalid, or the index is neither 0 nor 1, only the base failure is
        /// reported.
        /// </summary>
        public override bool Validate()
        {
            if (!base.Validate())
            {
                switch (SelectedIndex)
                {
                    case 0:
                        if (LiveTournamentSettingGeneralViewModel.IsValid && !LiveTournamentSettingScheduleViewModel.IsValid)
                        {
                            ShowInactiveTabError = true;
                            Validate(nameof(ShowInactiveTabError));
                        }
                        break;

                    case 1:
                        if (LiveTournamentSettingScheduleViewModel.IsValid && !LiveTournamentSettingGeneralViewModel.IsValid)
                        {
                            ShowInactiveTabError = true;
                            Validate(nameof(ShowInactiveTabError));
                        }
                        break;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives a message only for ShowInactiveTabError while it is true, naming the tab the user
        /// is not on, and gives nothing for any other property.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(ShowInactiveTabError) && ShowInactiveTabError)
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
}
