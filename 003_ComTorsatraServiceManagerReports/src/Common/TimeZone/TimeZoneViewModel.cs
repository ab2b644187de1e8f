/*
 * Keeps a list of time zones sorted by their current offset and tracks which one is selected.
 * Setting SelectedTimeZoneId looks up the matching item, stores it in SelectedTimeZoneItem and
 * passes its DateTimeZone, or null, to the optional callback. SetDefault selects the fixed-offset
 * zone that matches TimeZoneManager's offset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone
{
    internal class TimeZoneViewModel : BaseViewModel
    {
        private readonly IReadOnlyDictionary<string, TimeZoneItemViewModel> items;
        /// <summary>
        /// Optional; when it is null, selection changes only update the properties.
        /// </summary>
        private readonly Action<DateTimeZone> timeZoneChangedAction;

        private string selectedTimeZoneId;
        private TimeZoneItemViewModel selectedTimeZoneItem;

        public TimeZoneViewModel(
            IEnumerable<string> timeZoneIds,
            Action<DateTimeZone> timeZoneChangedAction = null)
        {
            // Ids that TZDB cannot resolve are dropped first, because TimeZoneItemViewModel uses
            // the throwing indexer. A repeated id makes ToDictionary throw.
            items = timeZoneIds
                .Where(id => DateTimeZoneProviders.Tzdb.GetZoneOrNull(id) is not null)
                .ToDictionary(id => id, id => new TimeZoneItemViewModel(id));

            // OrderBy is stable, so zones that share an offset keep their input order.
            TimeZoneList = new ObservableCollection<TimeZoneItemViewModel>(
                items.Values.OrderBy(item => item.Offset));

            this.timeZoneChangedAction = timeZoneChangedAction;
        }

        public ObservableCollection<TimeZoneItemViewModel> TimeZoneList { get; }

        public string SelectedTimeZoneId
        {
            get => selectedTimeZoneId;
            set
            {
                if (SetPropertyValue(ref selectedTimeZoneId, value))
                {
                    OnSelectedTimeZoneChanged();
                }
            }
        }

        public TimeZoneItemViewModel SelectedTimeZoneItem
        {
            get => selectedTimeZoneItem;
            private set => SetPropertyValue(ref selectedTimeZoneItem, value);
        }

        public void SetDefault()
        {
            var timeSpan = TimeZoneManager.Instance.Offset;
            // ForOffset gives a fixed-zone id built from the offset. That zone is selected only if
            // the same id is among the items; otherwise SelectedTimeZoneItem ends up null.
            var defaultItemId = timeSpan.ToDateTimeZone().Id;
            SelectedTimeZoneId = defaultItemId;
        }

        private void OnSelectedTimeZoneChanged()
        {
            // A null or unknown id clears the selection instead of throwing. The callback still
            // runs and then receives null.
            SelectedTimeZoneItem = (SelectedTimeZoneId is not null && items.ContainsKey(SelectedTimeZoneId)) ? items[SelectedTimeZoneId] : null;
            timeZoneChangedAction?.Invoke(SelectedTimeZoneItem?.TimeZone);
        }
    }
}
