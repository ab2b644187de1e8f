/*
 * Serves as the base view model for a tournament-setting window. It loads a
 * TournamentSettingsBean, passes it to the general-settings child view model and builds the window
 * caption. On save it copies the edits into a BLBaseTournamentSetting, verifies the setting and
 * hands it back to the bean. Load must run before Init, because Init reads the create-mode flag
 * and appends to the caption that Load sets. SetTournamentSetting must run before Save, because
 * Save writes into the setting it stores. Derived classes supply the caption text and can extend
 * Load and SaveViewModels.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View
{
    internal abstract class BaseStiNGoSettingViewModel : AsyncSaveViewModel, ILoadViewModel
    {
        /// <summary>
        /// Bean shared by Load, GetCaption, Init and Save; the constructor also hooks its save
        /// callback.
        /// </summary>
        private readonly TournamentSettingsBean bean;
        /// <summary>
        /// Object that Save writes the edited values into; it stays null until SetTournamentSetting
        /// is called, so that call must come before Save.
        /// </summary>
        private BLBaseTournamentSetting tournamentSetting;

        private bool enableNow;
        private bool isSatellite;
        private bool isCreateMode;
        private string caption;
        private string statusName;
        private BLBaseGUID settingId;

        protected BaseStiNGoSettingViewModel(TournamentSettingGeneralViewModel tournamentSettingGeneralViewModel, TournamentSettingsBean bean)
        {
            this.bean = bean;
            TournamentSettingGeneralViewModel = tournamentSettingGeneralViewModel;
            // Points the bean's OnSave callback at this view model's inherited OnSave handler, so
            // the bean can report back after it saves.
            bean.OnSave = OnSave;
        }

        public TournamentSettingGeneralViewModel TournamentSettingGeneralViewModel { get; }

        public string Caption
        {
            get { return caption; }
            set { SetPropertyValue(ref this.caption, value, nameof(Caption)); }
        }

        public bool EnableNow
        {
            get { return this.enableNow; }
            set { this.SetPropertyValue(ref this.enableNow, value, nameof(this.EnableNow)); }
        }

        public bool IsSatellite
        {
            get { return this.isSatellite; }
            set { this.SetPropertyValue(ref this.isSatellite, value, nameof(this.IsSatellite)); }
        }

        public bool IsCreateMode
        {
            get { return this.isCreateMode; }
            set { this.SetPropertyValue(ref this.isCreateMode, value, nameof(this.IsCreateMode)); }
        }

        public string StatusName
        {
            get { return statusName; }
            set { SetPropertyValue(ref this.statusName, value, nameof(StatusName)); }
        }

        public BLBaseGUID SettingId
        {
            get { return settingId; }
            set { SetPropertyValue(ref this.settingId, value, nameof(SettingId)); }
        }

        public void Load()
        {
            Load(bean);
        }

        protected virtual void Load(TournamentSettingsBean settingBean)
        {
            // IsLoading stays true from here until SetData clears it.
            IsLoading = true;
            TournamentSettingGeneralViewModel.Load(settingBean);
            IsSatellite = settingBean.IsSatellite;
            // Clone counts as create mode, so both Create and Clone skip the status here and the
            // id and name suffix in Init.
            IsCreateMode = settingBean.OperationType == OperationType.Create || settingBean.OperationType == OperationType.Clone;
            if (!IsCreateMode)
            {
                StatusName = bean.TournamentSettingStatus;
            }

            // The caption is computed last so that it uses the IsSatellite value just read from
            // the bean.
            Caption = GetCaption(IsSatellite);
        }

        /// <summary>
        /// Chooses a caption hook by the bean's operation type; the clone hook takes no satellite
        /// flag, and any other operation type throws.
        /// </summary>
        private string GetCaption(bool isSatellite)
        {
            var operationType = bean.OperationType;
            switch (operationType)
            {
                case OperationType.Create: return GetCreateCaption(isSatellite);
                case OperationType.Edit: return GetEditCaption(isSatellite);
                case OperationType.View: return GetViewCaption(isSatellite);
                case OperationType.Clone: return GetCloneCaption();
                default:
                    throw new TorsatraException("Unsupported type: " + operationType.ToString());
            }
        }

        /// <summary>
        /// Each hook returns null unless a derived class overrides it; Init's += then treats null
        /// as empty, so the caption becomes only the " 'name' #id" suffix.
        /// </summary>
        protected virtual string GetCreateCaption(bool isSatellite) { return null; }
        protected virtual string GetViewCaption(bool isSatellite) { return null; }
        protected virtual string GetEditCaption(bool isSatellite) { return null; }
        protected virtual string GetCloneCaption() { return null; }

        public virtual void SetDefault()
        {
            TournamentSettingGeneralViewModel.SetDefault();

            this.EnableNow = false;
        }

        public virtual void SetData(TournamentSettingData tournamentSettingData)
        {
            // Ends the loading state that Load started.
            IsLoading = false;
            TournamentSettingGeneralViewModel.SetData(tournamentSettingData);
        }

        public virtual void SetTournamentSetting(BLBaseTournamentSetting setting)
        {
            tournamentSetting = setting;
            TournamentSettingGeneralViewModel.SetTournamentSetting(setting);
        }

        public virtual void Init(BLBaseTournamentSetting setting)
        {
            TournamentSettingGeneralViewModel.Init(setting);

            this.EnableNow = setting.EnableNow;
            // A satellite bean keeps IsSatellite true; otherwise it follows the series id, e.g. a
            // non-null SeriesId makes IsSatellite true.
            if (!bean.IsSatellite)
            {
                IsSatellite = setting.SeriesId != null;
            }

            // Example: an Edit caption "Edit" with name "Daily" becomes "Edit 'Daily' #" followed
            // by the guid; nothing is appended when the guid is null.
            if (!IsCreateMode)
            {
                SettingId = setting.Guid;
                if (SettingId != null)
                {
                    Caption += string.Format(" '{0}' #{1}", setting.Name, SettingId);
                }
            }
        }

        protected virtual void SaveViewModels()
        {
            TournamentSettingGeneralViewModel.Save();
        }

        /// <summary>
        /// Child view models write into the setting first, then EnableNow is copied and the whole
        /// setting is verified; on any error a message is shown and nothing is saved.
        /// </summary>
        protected override Task Save()
        {
            SaveViewModels();
            tournamentSetting.EnableNow = this.EnableNow;
            // ToList evaluates Verify once, so Any and the message both see the same list.
            var errors = tournamentSetting.Verify().ToList();
            if (errors.Any())
            {
                MessageHelper.ShowErrorMessage(BLHelper.GetStringFromList(errors));
                return Task.CompletedTask;
            }

            // Saving is disabled only on the success path, so after a verification error the user
            // can correct the values and try again.
            SaveEnabled = false;
            bean?.Save();
            return Task.CompletedTask;
        }
    }
}
