/*
 * Drives the schedule page of a live tournament setting. It owns a start date-time child and an
 * announcement child that share one messenger, so start changes reach announcement validation. The
 * expected sequence is SetTournamentSetting, then Load, then either SetDefault or Init, and
 * finally Save. Init reads the first start of a once-schedule, and Save builds the schedule from
 * the bean's once-schedule and the chosen zone.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.Schedule
{
    internal class LiveTournamentSettingScheduleViewModel: BaseValidateViewModel
    {
        private readonly LiveTournamentSettingBean bean;
        private BLBaseTournamentSetting tournamentSetting;

        public AnnouncementLiveTournamentViewModel AnnouncementLiveTournamentViewModel { get; }

        public LiveTournamentSettingScheduleViewModel(IMessenger messenger, LiveTournamentSettingBean bean)
        {
            this.bean = bean;
            StartDateTimeLiveTournamentViewModel = new StartDateTimeLiveTournamentViewModel(messenger, bean.TimeZoneIds);
            AnnouncementLiveTournamentViewModel = new AnnouncementLiveTournamentViewModel(messenger);
        }

        public StartDateTimeLiveTournamentViewModel StartDateTimeLiveTournamentViewModel { get; }

        public void SetDefault()
        {
            AnnouncementLiveTournamentViewModel.SetDefault();
            StartDateTimeLiveTournamentViewModel.SetDefault();
        }

        /// <summary>
        /// Passes the bean's read-only flag to the start child and its zone picker; while
        /// read-only, the start child sends no schedule messages.
        /// </summary>
        public void Load()
        {
            IsReadOnly = bean.IsReadOnly;
            StartDateTimeLiveTournamentViewModel.IsReadOnly = IsReadOnly;
            StartDateTimeLiveTournamentViewModel.TimeZoneViewModel.IsReadOnly = IsReadOnly;
            AnnouncementLiveTournamentViewModel.Load(bean);
        }

        public void SetTournamentSetting(BLBaseTournamentSetting setting)
        {
            tournamentSetting = setting;
            AnnouncementLiveTournamentViewModel.SetTournamentSetting(setting);
        }

        /// <summary>
        /// The schedule is cast to BLOnceSchedule and its first start date is taken, so another
        /// schedule type throws InvalidCastException and an empty start list makes First throw.
        /// Setting the dates validates them against the current time, and those date and time
        /// errors are cleared right after, so a stored start in the past opens without them.
        /// </summary>
        public void Init()
        {
            var baseSchedule = tournamentSetting.Schedule;
            var onceSchedule = (BLOnceSchedule) baseSchedule;
            StartDateTimeLiveTournamentViewModel.SetDates(onceSchedule.StartDates.First(), baseSchedule.TimeZone);
            StartDateTimeLiveTournamentViewModel.ClearDateTimeErrors();
            AnnouncementLiveTournamentViewModel.ClearValidationErrors();
            AnnouncementLiveTournamentViewModel.Init();
        }

        /// <summary>
        /// Reuses the bean's OnceSchedule object, giving it the selected zone and a single start
        /// date. It then sets the setting's passwords to null and saves the announcement fields
        /// before assigning the schedule.
        /// </summary>
        public void Save()
        {
            var onceSchedule = bean.OnceSchedule;
            onceSchedule.TimeZone = StartDateTimeLiveTournamentViewModel.TimeZoneViewModel.SelectedTimeZoneItem.TimeZone;
            onceSchedule.StartDates = new[] { StartDateTimeLiveTournamentViewModel.StartDateTime };
            tournamentSetting.Passwords = null;
            AnnouncementLiveTournamentViewModel.Save();
            tournamentSetting.Schedule = onceSchedule;
        }
    }
}
