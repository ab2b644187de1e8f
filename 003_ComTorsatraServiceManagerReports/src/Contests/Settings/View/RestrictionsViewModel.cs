/*
 * Edits a contest's visibility restrictions: the faces it is available on, whether it is visible
 * only through the player filter, whether it is hidden or shown for a period after going inactive,
 * and its priority. Init fills the period-unit choices, then SetDefault or OnLoad sets the values,
 * and Save copies them into a ContestSetting. HiddenContest and ShowContest are separate flags.
 * OnLoad sets them as opposites, while Save reads only the hidden flag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedMultiSelectorControl;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View
{
    class RestrictionsViewModel : BaseValidateViewModel
    {
        bool visibleOnlyByPlayerFilterEnabled;
        bool visibleOnlyByPlayerFilter;
        bool hiddenContest;
        bool showContest;
        int showContestPeriod;
        /// <summary>
        /// Starts null until Init fills it.
        /// </summary>
        ObservableCollection<ItemViewModel<ShowInactiveContestsPeriodType>> showContestPeriodTypes = null!;
        ShowInactiveContestsPeriodType showContestPeriodType;
        int priority;

        public RestrictionsViewModel(GroupedMultiSelectViewModel<string> facesViewModel)
        {
            Faces = facesViewModel;
        }

        public GroupedMultiSelectViewModel<string> Faces { get; }

        public bool VisibleOnlyByPlayerFilterEnabled
        {
            get => visibleOnlyByPlayerFilterEnabled;
            set
            {
                if (SetPropertyValue(ref visibleOnlyByPlayerFilterEnabled, value))
                {
                    // Only switching off has an effect: the checked value is forced to false.
                    OnVisibleOnlyByPlayerFilterEnabledChanged();
                }
            }
        }

        public bool VisibleOnlyByPlayerFilter
        {
            get => visibleOnlyByPlayerFilter;
            set => SetPropertyValue(ref visibleOnlyByPlayerFilter, value);
        }

        public bool HiddenContest
        {
            get => hiddenContest;
            set => SetPropertyValue(ref hiddenContest, value);
        }

        public bool ShowContest
        {
            get => showContest;
            set
            {
                if (SetPropertyValue(ref showContest, value))
                {
                    // The period rule depends on ShowContest, so the period is rechecked whenever
                    // ShowContest changes.
                    OnShowContestChanged();
                }
            }
        }

        public int ShowContestPeriod
        {
            get => showContestPeriod;
            set => SetPropertyValue(ref showContestPeriod, value);
        }

        public ObservableCollection<ItemViewModel<ShowInactiveContestsPeriodType>> ShowContestPeriodTypes
        {
            get => showContestPeriodTypes;
            set => SetPropertyValue(ref showContestPeriodTypes, value);
        }

        public ShowInactiveContestsPeriodType ShowContestPeriodType
        {
            get => showContestPeriodType;
            set => SetPropertyValue(ref showContestPeriodType, value);
        }

        public int Priority
        {
            get => priority;
            set => SetPropertyValue(ref priority, value);
        }

        public void Init(ContestSettingBean bean)
        {
            ShowContestPeriodTypes = ComboUtils.GetItemViewModels(bean.ShowContestPeriodTypes);
        }

        public void SetDefault()
        {
            // Defaults: inactive contests stay shown for 1 day, priority is 100, and every face is
            // selected.
            ShowContest = true;
            ShowContestPeriod = 1;
            ShowContestPeriodType = ShowInactiveContestsPeriodType.Days;
            Priority = 100;
            Faces.SelectAll();
        }

        public void SetReadOnly()
        {
            IsReadOnly = true;
            Faces.IsReadOnly = true;
        }

        public void OnLoad(ContestSetting contestSetting)
        {
            // An empty stored list means all faces. For example, [] selects all, while ["a","b"]
            // selects just those two.
            if (contestSetting.AvailableOnFace.Any())
            {
                Faces.SelectedKeys = contestSetting.AvailableOnFace.ToList();
            }
            else
            {
                Faces.SelectAll();
            }

            VisibleOnlyByPlayerFilter       = contestSetting.VisibleOnlyByPlayerFilter;
            HiddenContest                   = contestSetting.HiddenContests;
            ShowContest                     = !contestSetting.HiddenContests;
            // A hidden contest is stored with period 0 and no unit, so the editor shows 1 plus a
            // unit from the schedule: Hours for Hourly, Days otherwise.
            if (HiddenContest)
            {
                ShowContestPeriod      = 1;
                ShowContestPeriodType  = contestSetting.Schedule.Type == ContestSchedulePeriod.Hourly
                    ? ShowInactiveContestsPeriodType.Hours
                    : ShowInactiveContestsPeriodType.Days;
            }
            else
            {
                ShowContestPeriod = contestSetting.ShowInactiveContestsPeriod;
                // A null stored unit leaves the current ShowContestPeriodType as it is.
                if (contestSetting.ShowInactiveContestsPeriodType != null)
                {
                    ShowContestPeriodType = (ShowInactiveContestsPeriodType)contestSetting.ShowInactiveContestsPeriodType;
                }
            }

            Priority = contestSetting.Priority;
        }

        public void Save(ContestSetting contestSetting)
        {
            // The backing fields read here hold the same values as their properties.
            contestSetting.AvailableOnFace                  = Faces.SelectedKeys;
            contestSetting.VisibleOnlyByPlayerFilter        = visibleOnlyByPlayerFilter;
            contestSetting.HiddenContests                   = hiddenContest;
            // Hidden saves period 0 and a null unit, whatever is entered. For example, hidden with
            // 3 Days saves 0 and null, which OnLoad maps back to 1.
            contestSetting.ShowInactiveContestsPeriod       = hiddenContest ? 0 : showContestPeriod;
            contestSetting.ShowInactiveContestsPeriodType   = hiddenContest ? null : showContestPeriodType;
            contestSetting.Priority                         = Priority;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // A zero period is rejected only while ShowContest is on.
            if (propertyName == nameof(ShowContestPeriod) && ShowContest && ShowContestPeriod == 0)
            {
                yield return new ValidationError("Value must be positive");
            }
        }

        void OnShowContestChanged()
        {
            Validate(nameof(ShowContestPeriod));
        }

        void OnVisibleOnlyByPlayerFilterEnabledChanged()
        {
            if (!VisibleOnlyByPlayerFilterEnabled)
            {
                VisibleOnlyByPlayerFilter = false;
            }
        }
    }
}
