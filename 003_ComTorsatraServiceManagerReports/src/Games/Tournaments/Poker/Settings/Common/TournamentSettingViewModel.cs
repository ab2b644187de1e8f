using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common
{
    /// <summary>
    /// The editor of a poker tournament or Sit'n'Go setting; its captions name the kind of setting. A
    /// regular tournament has a schedule tab too.
    /// </summary>
    internal class TournamentSettingViewModel : BaseStiNGoSettingViewModel
    {
        private readonly string settingKind;
        private readonly TournamentSettingsBean bean;

        public TournamentSettingViewModel(TournamentSettingGeneralViewModel tournamentSettingGeneralViewModel, TournamentSettingsBean bean, string settingKind,
            TournamentScheduleViewModel scheduleViewModel = null)
            : base(tournamentSettingGeneralViewModel, bean)
        {
            this.settingKind = settingKind;
            this.bean = bean;
            ScheduleViewModel = scheduleViewModel;
        }

        /// <summary>
        /// The schedule tab; none for a Sit'n'Go.
        /// </summary>
        public TournamentScheduleViewModel ScheduleViewModel { get; }

        /// <summary>
        /// The setting the editor edits; a new one gets its id once saved.
        /// </summary>
        public BLBaseTournamentSetting Setting => bean.TournamentSetting;

        /// <summary>
        /// Stores the edited setting in another way than the opener's: a satellite series keeps its
        /// settings until the series is saved.
        /// </summary>
        public void SetSaver(System.Func<BLBaseTournamentSetting, System.Threading.Tasks.Task<bool>> saver)
        {
            bean.Saver = saver;
        }

        protected override void Load(TournamentSettingsBean settingBean)
        {
            base.Load(settingBean);
            ScheduleViewModel?.Load(settingBean);
        }

        public override void SetTournamentSetting(BLBaseTournamentSetting setting)
        {
            base.SetTournamentSetting(setting);
            ScheduleViewModel?.SetTournamentSetting(setting);
        }

        public override void SetDefault()
        {
            base.SetDefault();
            ScheduleViewModel?.SetDefault();
        }

        public override void Init(BLBaseTournamentSetting setting)
        {
            base.Init(setting);
            ScheduleViewModel?.Init(setting);
        }

        protected override void SaveViewModels()
        {
            base.SaveViewModels();
            ScheduleViewModel?.Save();
        }

        protected override string GetCreateCaption(bool isSatellite)
        {
            return isSatellite ? $"Create satellite {settingKind} setting" : $"Create {settingKind} setting";
        }

        protected override string GetEditCaption(bool isSatellite)
        {
            return isSatellite ? $"Edit satellite {settingKind} setting" : $"Edit {settingKind} setting";
        }

        protected override string GetViewCaption(bool isSatellite)
        {
            return isSatellite ? $"View satellite {settingKind} setting" : $"View {settingKind} setting";
        }

        protected override string GetCloneCaption()
        {
            return $"Clone {settingKind} setting";
        }
    }
}
