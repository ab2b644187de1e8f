/*
 * Coordinates the schedule section of a contest setting. It owns the time zone selection and one
 * editor per schedule type, exposes the selected editor, and moves data between the editors and
 * the setting held by the bean. Init must supply the bean before OnLoad or Save, which read and
 * write bean.ContestSetting. Choosing a different editor resets every editor to its defaults and
 * announces the change through the messenger. Time zone changes are forwarded only to the selected
 * editor.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule {
  internal class ScheduleViewModel : BaseValidateViewModel {
    private readonly IMessenger messenger;
    /// <summary>
    /// One editor per schedule type, created once. Switching types reuses these instances, so their
    /// state lasts as long as this object.
    /// </summary>
    private readonly IReadOnlyDictionary<ContestSchedulePeriod, PeriodViewModel> periodViewModelDictionary;

    private ContestSettingBean bean;
    private TimeZoneViewModel timeZoneViewModel;
    private ObservableCollection<PeriodViewModel> periodViewModelList;
    private PeriodViewModel periodViewModel;
    private bool isEditMode;

    public ScheduleViewModel(IEnumerable<string> timeZoneIds, IMessenger messenger) {
      this.messenger = messenger;
      TimeZoneViewModel = new TimeZoneViewModel(timeZoneIds, OnTimeZoneChanged);
      periodViewModelDictionary = new Dictionary<ContestSchedulePeriod, PeriodViewModel> {
        { ContestSchedulePeriod.OnlyOnce, new OnlyOnceViewModel(TimeZoneViewModel, messenger) },
        { ContestSchedulePeriod.Hourly, new HourlyViewModel(TimeZoneViewModel) },
        { ContestSchedulePeriod.Daily, new DailyViewModel(TimeZoneViewModel) },
        { ContestSchedulePeriod.Weekly, new WeeklyViewModel(TimeZoneViewModel) },
        { ContestSchedulePeriod.Monthly, new MonthlyViewModel(TimeZoneViewModel) },
        { ContestSchedulePeriod.Yearly, new YearlyViewModel(TimeZoneViewModel) }
      };
      // The list holds the same instances as the dictionary, which lets OnPeriodViewModelChanged
      // map the selected item back to its key.
      PeriodViewModelList = new ObservableCollection<PeriodViewModel>(periodViewModelDictionary.Values);
    }

    public TimeZoneViewModel TimeZoneViewModel {
      get => timeZoneViewModel;
      set => SetPropertyValue(ref timeZoneViewModel, value);
    }

    public ObservableCollection<PeriodViewModel> PeriodViewModelList {
      get => periodViewModelList;
      set => SetPropertyValue(ref periodViewModelList, value);
    }

    public PeriodViewModel PeriodViewModel {
      get => periodViewModel;
      set {
        if (SetPropertyValue(ref periodViewModel, value))
          OnPeriodViewModelChanged();
      }
    }

    public bool IsEditMode {
      get => isEditMode;
      set => SetPropertyValue(ref isEditMode, value);
    }

    public void Init(ContestSettingBean bean) {
      this.bean = bean;
    }

    public void SetDefault() {
      TimeZoneViewModel.SetDefault();
      // Assigning the editor triggers OnPeriodViewModelChanged, which resets all editors and sends
      // the change message.
      PeriodViewModel = periodViewModelDictionary[ContestSchedulePeriod.OnlyOnce];
    }

    public void OnLoad() {
      var contestSetting = bean.ContestSetting;
      TimeZoneViewModel.SelectedTimeZoneId = contestSetting.Schedule.TimeZoneId;
      IsEditMode = bean.OperationType == global::Com.Torsatra.ServiceManager.Reports.Common.GUI.OperationType.Edit;
      // The zone is locked only when editing a one-time schedule that is disabled and already has
      // contests.
      TimeZoneViewModel.IsReadOnly = IsEditMode && contestSetting.Schedule.Type == ContestSchedulePeriod.OnlyOnce &&
                                     contestSetting.Status == ContestSettingStatus.Disabled && contestSetting.HasContests;
      // The editor is selected before OnLoad because a selection change resets all editors to
      // defaults, which would wipe values loaded earlier. The reset happens only when
      // SetPropertyValue reports a change.
      PeriodViewModel = periodViewModelDictionary[contestSetting.Schedule.Type];
      PeriodViewModel.IsEditMode = IsEditMode;
      PeriodViewModel.OnLoad(contestSetting.Status, contestSetting.Schedule, contestSetting.CurrentContest, contestSetting.HasContests);
    }

    public void SetContestType(ContestType contestType) {
      var isLottery = contestType == ContestType.Lottery;
      foreach (var periodViewModel in periodViewModelList) {
        periodViewModel.IsLottery = isLottery;
        if (periodViewModel is DailyViewModel dailyViewModel) {
          // Activity times are offered only by the daily editor, and they are hidden for Lottery,
          // Activity and CashDropV2 contests.
          dailyViewModel.IsActivityVisible = !isLottery && contestType != ContestType.Activity && contestType != ContestType.CashDropV2;
        }
      }
    }

    public void Save() {
      var contestSetting = bean.ContestSetting;
      // The schedule returned by the selected editor replaces the stored one, and the time zone id
      // is written onto it afterwards, so this order must stay.
      contestSetting.Schedule = periodViewModel.Save();
      contestSetting.Schedule.TimeZoneId = TimeZoneViewModel.SelectedTimeZoneId;
    }

    private void OnTimeZoneChanged(DateTimeZone timeZone) {
      // PeriodViewModel is null until SetDefault or OnLoad selects one, so a zone change before
      // then is ignored.
      PeriodViewModel?.OnTimeZoneChanged();
    }

    private void OnPeriodViewModelChanged() {
      // Every editor, not just the new one, returns to defaults, so switching types discards edits
      // made under the other types.
      foreach (var periodViewModel in PeriodViewModelList) {
        periodViewModel.SetDefault();
      }

      if (PeriodViewModel is OnlyOnceViewModel onlyOnce) {
        // The one-time editor sends its own date message. Other types send ScheduleChangedMessage
        // with their type, which is found by searching the dictionary for the selected instance.
        onlyOnce.SendDateTimeChangedMessage();
      } else {
        var periodType = periodViewModelDictionary.Single(pair => pair.Value == PeriodViewModel).Key;
        messenger.Send(new ScheduleChangedMessage(periodType));
      }
    }
  }
}
