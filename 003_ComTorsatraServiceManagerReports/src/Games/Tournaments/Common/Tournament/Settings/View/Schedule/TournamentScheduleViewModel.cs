/*
 * Edits the schedule part of a tournament setting, holding one view model per kind of schedule,
 * with exactly one instance each for once, hourly, daily, weekly and monthly. All kinds share one
 * time zone and one set of stop rules, so the admin can switch kinds without losing them. Init
 * reads IsReadOnly, which Load sets, so Load has to run before it. The class listens for start and
 * repeat validity messages from the kinds and passes the cached flags on whenever the chosen kind
 * changes. Time zone and kind changes are broadcast. Timeline loads run as async void and are not
 * awaited.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Disable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Notification;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Timeline;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using DevExpress.Mvvm;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule
{
    /// <summary>
    /// The schedule tab of a regular tournament setting: the time zone, the kind of schedule with its
    /// starts, when a periodical schedule stops, the participants' reminder and the timeline.
    /// </summary>
    internal class TournamentScheduleViewModel : BaseTournamentSettingViewModel
    {
        private readonly IMessenger messenger;

        /// <summary>
        /// Null until SetDefault or Init picks a kind; Save, Validate and OnRefreshTimeline
        /// dereference it without a check.
        /// </summary>
        private ScheduleViewModel selectedScheduleViewModel;
        /// <summary>
        /// Validity of the start and repeat parts as the last message reported it; both stay true
        /// until a message says otherwise.
        /// </summary>
        private bool isStartValid = true;
        private bool isRepeatValid = true;

        public TournamentScheduleViewModel(IMessenger messenger, IEnumerable<string> timeZoneIds, ScheduleTimelineRepository repository,
            IServer server, NotifyParticipantsViewModel notifyParticipantsViewModel)
        {
            this.messenger = messenger;
            TimeZoneViewModel = new TimeZoneViewModel(timeZoneIds, OnTimeZoneChanged);
            // One instance is shared by every periodical kind, so they all edit the same stop
            // rules.
            DisableViewModel = new DisableScheduleViewModel(messenger);
            NotifyParticipantsViewModel = notifyParticipantsViewModel;
            TimelineViewModel = new ScheduleTimelineViewModel(messenger, repository);
            // SetDefault and Init find kinds by type and by their Schedule object, so each kind
            // must appear exactly once.
            ScheduleViewModels = new ObservableCollection<ScheduleViewModel>
            {
                new OnceScheduleViewModel(messenger, server),
                new HourlyScheduleViewModel(messenger, DisableViewModel, repository, server),
                new DailyScheduleViewModel(messenger, DisableViewModel, repository, server),
                new WeeklyScheduleViewModel(messenger, DisableViewModel, repository, server),
                new MonthlyScheduleViewModel(messenger, DisableViewModel, repository, server)
            };
            RefreshTimelineCommand = new DelegateCommand(OnRefreshTimeline);

            // The once and periodical channels feed the same flag, so it holds whichever message
            // came last.
            this.messenger.Register<StartScheduleChangedMessage>(this, SchedulePeriodTypes.Once, message => isStartValid = message.IsValid);
            this.messenger.Register<StartScheduleChangedMessage>(this, SchedulePeriodTypes.Periodical, message => isStartValid = message.IsValid);
            this.messenger.Register<RepeatScheduleChangedMessage>(this, OnRepeatChanged);
        }

        public TimeZoneViewModel TimeZoneViewModel { get; }

        public ObservableCollection<ScheduleViewModel> ScheduleViewModels { get; }

        public DisableScheduleViewModel DisableViewModel { get; }

        public NotifyParticipantsViewModel NotifyParticipantsViewModel { get; }

        public ScheduleTimelineViewModel TimelineViewModel { get; }

        public ICommand RefreshTimelineCommand { get; }

        /// <summary>
        /// The kind of schedule chosen; choosing one tells the other parts of the editor.
        /// </summary>
        public ScheduleViewModel SelectedScheduleViewModel
        {
            get { return selectedScheduleViewModel; }
            set
            {
                // SetPropertyValue returns true only on a real change, so choosing the same kind
                // again sends nothing; a null value is stored without notifying.
                if (SetPropertyValue(ref selectedScheduleViewModel, value) && value != null)
                {
                    OnScheduleTypeChanged();
                }
            }
        }

        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);
            // The bean's read-only flag is passed on to the zone and the stop rules; each kind
            // reads the bean itself.
            IsReadOnly = bean.IsScheduleSettingsReadOnly;
            TimeZoneViewModel.IsReadOnly = IsReadOnly;
            DisableViewModel.IsReadOnly = IsReadOnly;
            foreach (var scheduleViewModel in ScheduleViewModels)
            {
                scheduleViewModel.Load(bean);
            }

            NotifyParticipantsViewModel.Load(bean);
        }

        public override void SetTournamentSetting(BLBaseTournamentSetting tournamentSetting)
        {
            base.SetTournamentSetting(tournamentSetting);
            foreach (var scheduleViewModel in ScheduleViewModels)
            {
                scheduleViewModel.SetTournamentSetting(tournamentSetting);
            }

            NotifyParticipantsViewModel.SetTournamentSetting(tournamentSetting);
        }

        public override void SetDefault()
        {
            foreach (var scheduleViewModel in ScheduleViewModels)
            {
                scheduleViewModel.SetDefault();
            }

            DisableViewModel.SetDefault();
            NotifyParticipantsViewModel.SetDefault();
            TimeZoneViewModel.SetDefault();
            // The admin's own offset may be no zone the server offers: then the first one offered.
            if (TimeZoneViewModel.SelectedTimeZoneItem == null)
            {
                TimeZoneViewModel.SelectedTimeZoneId = TimeZoneViewModel.TimeZoneList.FirstOrDefault()?.Key;
            }

            // Daily is the default kind; assigning it runs OnScheduleTypeChanged, which shows its
            // start and broadcasts the kind.
            SelectedScheduleViewModel = ScheduleViewModels.OfType<DailyScheduleViewModel>().First();
        }

        public override void Init(BLBaseTournamentSetting tournamentSetting)
        {
            var schedule = tournamentSetting.Schedule;
            // A setting without a schedule starts entirely from defaults, and no timeline is
            // loaded.
            if (schedule == null)
            {
                SetDefault();
                NotifyParticipantsViewModel.Init(tournamentSetting);
                return;
            }

            // The other kinds start from their defaults, should the admin choose another.
            foreach (var scheduleViewModel in ScheduleViewModels)
            {
                scheduleViewModel.SetDefault();
                // Init runs after SetDefault so that stored values override the defaults; only the
                // kind owning the stored schedule has values to take.
                scheduleViewModel.Init(tournamentSetting);
            }

            // Reset first, so a one-off schedule leaves the stop rules at their defaults.
            DisableViewModel.SetDefault();
            if (schedule is BLBasePeriodicalSchedule periodical)
            {
                DisableViewModel.Init(periodical, IsReadOnly);
            }

            NotifyParticipantsViewModel.SetDefault();
            NotifyParticipantsViewModel.Init(tournamentSetting);
            TimeZoneViewModel.SelectedTimeZoneId = schedule.TimeZone.Id;
            // A zone the server no longer offers is kept as stored.
            if (TimeZoneViewModel.SelectedTimeZoneItem == null)
            {
                // Applies the stored zone to every kind directly and broadcasts it, since the list
                // has no item for it to select.
                OnTimeZoneChanged(schedule.TimeZone);
            }

            // Expects, after Init, one kind whose Schedule compares equal to the stored schedule;
            // First throws if none does.
            SelectedScheduleViewModel = ScheduleViewModels.First(viewModel => viewModel.Schedule == schedule);
            // Runs without being awaited, after the kind is chosen, so Init returns before the
            // timeline arrives.
            LoadTimeline();
        }

        public override void Save()
        {
            // Only the chosen kind is written; edits made in the other kinds are not saved.
            SelectedScheduleViewModel.Save();
            if (SelectedScheduleViewModel.Schedule is BLBasePeriodicalSchedule periodical)
            {
                DisableViewModel.Save(periodical);
            }

            NotifyParticipantsViewModel.Save();
        }

        /// <summary>
        /// Only the chosen kind is checked, with the stop rules when it repeats, and the reminder.
        /// </summary>
        public override bool Validate()
        {
            // The compound & always evaluates its right side, so every part is validated even
            // after one has failed.
            var isValid = SelectedScheduleViewModel.Validate();
            if (DisableViewModel.Visible)
            {
                isValid &= DisableViewModel.Validate();
            }

            isValid &= NotifyParticipantsViewModel.Validate();
            return isValid;
        }

        private void OnTimeZoneChanged(DateTimeZone timeZone)
        {
            if (timeZone == null)
            {
                return;
            }

            foreach (var scheduleViewModel in ScheduleViewModels)
            {
                // Every kind gets the zone, not only the chosen one, so switching kinds keeps it.
                scheduleViewModel.Schedule.TimeZone = timeZone;
            }

            messenger.Send(new TimeZoneChangeMessage(timeZone));
            ShowStart();
        }

        private void OnScheduleTypeChanged()
        {
            // The stop rules show only for repeating kinds, and Validate checks them only while
            // they are shown.
            DisableViewModel.Visible = SelectedScheduleViewModel.Schedule is BLBasePeriodicalSchedule;
            ShowStart();
            // Carries the cached validity flags, because the new kind sends no fresh message of
            // its own.
            messenger.Send(new ScheduleTypeChangedMessage(SelectedScheduleViewModel.Schedule, isStartValid, isRepeatValid));
        }

        private void OnRepeatChanged(RepeatScheduleChangedMessage message)
        {
            isRepeatValid = message.IsValid;
            // An invalid repeat only records the flag; the shown start is left as it was.
            if (message.IsValid)
            {
                ShowStart();
            }
        }

        /// <summary>
        /// A repeating kind shows its first start and asks for the nearest one.
        /// </summary>
        private void ShowStart()
        {
            // Returns quietly before a kind is chosen or while its schedule has no zone.
            if (SelectedScheduleViewModel?.Schedule?.TimeZone == null)
            {
                return;
            }

            // The once kind matches no case and shows nothing.
            switch (SelectedScheduleViewModel)
            {
                case HourlyScheduleViewModel hourly:
                    hourly.ShowStart();
                    break;
                case DailyScheduleViewModel daily:
                    daily.ShowStart();
                    break;
                case WeeklyScheduleViewModel weekly:
                    weekly.ShowStart();
                    break;
                case MonthlyScheduleViewModel monthly:
                    monthly.ShowStart();
                    break;
            }
        }

        private void OnRefreshTimeline()
        {
            // A one-off schedule is saved and reloaded without validation; a repeating kind only
            // when it validates. Save writes into the schedule object that LoadTimeline then
            // reads.
            if (SelectedScheduleViewModel is OnceScheduleViewModel || SelectedScheduleViewModel.Validate())
            {
                SelectedScheduleViewModel.Save();
                LoadTimeline();
            }
        }

        /// <summary>
        /// Async void: a failure is shown here, as nothing awaits it.
        /// </summary>
        private async void LoadTimeline()
        {
            try
            {
                // A setting without a Guid yields a null id, so only the starts are loaded and the
                // tournament lists are not.
                await TimelineViewModel.Load(SelectedScheduleViewModel.Schedule, tournamentSetting?.Guid);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }
    }
}
