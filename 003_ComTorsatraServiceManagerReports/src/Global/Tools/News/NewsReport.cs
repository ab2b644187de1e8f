/*
 * Report layer for news. BLNewsListItem turns one transport row into read-only grid properties:
 * planned or actual publish and archive dates, a text summary of show times, resolved category and
 * status, and sites. NewsReportPropertiesDescriptor formats the two date columns in local time and
 * greys out dates that are only planned. BLNewsTextParameter wraps one text-parameter transport as
 * a tag and description pair.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Base.Property;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Constants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using System;
using System.Drawing;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    [ClassVersion("1.9")]
    internal class BLNewsListItem : BLReportBase
    {
        protected BLNewsListItem()
        {
        }

        /// <summary>
        /// For a row whose status is Deleted the constructor stops after the base call, so every
        /// property below keeps its default value.
        /// </summary>
        protected BLNewsListItem(global::Com.Torsatra.ServiceManager.TransportLayer.TNewsListItem transport, BizLogic.IServer server) : base(transport, server)
        {
            if (StatusState == BizLogic.ObjectStatus.Deleted)
            {
                return;
            }

            PublishDate = PrepareDate(transport.publishDate, transport.plannedPublishDate);
            CreationDate = BizLogic.TLConverterBase.GetDateTime(transport.creationDate);
            // Resolves the transport's initiator to a login, or to the system user as the name
            // implies.
            Creator = Users.Common.UserHelper.GetLoginOrSystem(TLConverter.GetInitiator(transport.creator));
            NewsName = transport.newsName;
            // Category and status are resolved through the server's news-type and news-status
            // dictionaries.
            Category = TLConverter.GetTypesSelector("DYID_NEWS_TYPE", server, transport.category);
            Status = TLConverter.GetTypesSelector("DYID_NEWS_STATUS", server, transport.status);
            FacesString = new FacesString(transport.sites, server);
            UsersFilter = transport.usersFilter;
            var scheduleTransport = transport.schedule;
            // Schedule must be set before ShowTime, which is derived from it.
            Schedule = Transport.NewsTransportConverter.CreateSchedule(scheduleTransport);
            ShowTime = FormatShowTime(Schedule);
            DisplayArchiveDate = PrepareDate(transport.archiveDate, transport.plannedArchiveDate);
            Priority = transport.priority;
        }

        /// <summary>
        /// Returns "Permanently" when no show-on-days window is set. Otherwise the text is the from
        /// and to times as HH:mm, then the zone's short name. If any weekdays are chosen, " on "
        /// and their short names follow, joined by ", ". For example, 09:00 to 18:30 on Monday and
        /// Friday gives "09:00-18:30 &lt;zone&gt; on " followed by those two short names.
        /// </summary>
        private static string FormatShowTime(NewsSchedule schedule)
        {
            var showOnDays = schedule.ShowOnDays;
            if (showOnDays is null)
            {
                return "Permanently";
            }

            var resultTextBuilder = new System.Text.StringBuilder();
            resultTextBuilder.Append($"{showOnDays.FromTime:HH:mm}-{showOnDays.ToTime:HH:mm} {schedule.TimeZone.GetShortName()}");
            var showOnDaysCollection = showOnDays.WeekDays.DaysOfWeek;
            if (showOnDaysCollection.Count > 0)
            {
                // Days are listed in the order of DateTimeConstants.WeekDayNames, not in the order
                // they are stored in the schedule.
                var dayNames = DateTimeConstants.WeekDayNames
                    .Where(name => showOnDaysCollection.Contains(name.DayOfWeek))
                    .Select(name => name.ShortName);
                resultTextBuilder.Append(" on " + string.Join(", ", dayNames));
            }

            return resultTextBuilder.ToString();
        }

        [CommonCategory]
        [DisplayText("Publish date")]
        public PlannedDateTime PublishDate { get; }

        [CommonCategory]
        [DisplayText("Creation date")]
        [DisplayFormatString("g")]
        public DateTime CreationDate { get; }

        [CommonCategory]
        [DisplayText("Creator")]
        [EditMaskString(EditMaskKeys.CharALLNoTrailSpace)]
        public string Creator { get; }

        [CommonCategory]
        [DisplayText("News name")]
        [EditMaskString(EditMaskKeys.CharALLNoTrailSpace)]
        public string NewsName { get; }

        [CommonCategory]
        [DisplayText("Status")]
        public TypesSelector Status { get; }

        [CommonCategory]
        [DisplayText("Category")]
        public TypesSelector Category { get; }

        [CommonCategory]
        [DisplayText("Priority")]
        public int Priority { get; }

        [CommonCategory]
        [DisplayText("Sites")]
        public FacesString FacesString { get; }

        [CommonCategory]
        [DisplayText("Users filter")]
        public string UsersFilter { get; }

        [CommonCategory]
        [DisplayText("Show time")]
        public string ShowTime { get; }

        [CommonCategory]
        [DisplayText("Archive date")]
        public PlannedDateTime DisplayArchiveDate { get; }

        /// <summary>
        /// An actual date wins over a planned one and is flagged not planned. If only a planned
        /// date exists, it is flagged planned. If neither exists, the result is null.
        /// </summary>
        private static PlannedDateTime PrepareDate(DateTime? date, DateTime? plannedDate)
        {
            if (date.HasValue)
            {
                return new PlannedDateTime(date.Value, false);
            }

            if (plannedDate.HasValue)
            {
                return new PlannedDateTime(plannedDate.Value, true);
            }

            return null;
        }

        /// <summary>
        /// True when the item's sites include the admin's; the delete, archive and edit actions all
        /// use this to filter their targets.
        /// </summary>
        public bool Editable => FacesString.AdminFacesAreIncluded;

        public NewsSchedule Schedule { get; }

        public override string GetCaption() => $"News ({NewsName})";

        /// <summary>
        /// Lists the column order for the report grid.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[]
            {
                nameof(Category),
                nameof(Priority),
                nameof(NewsName),
                nameof(Status),
                nameof(FacesString),
                nameof(UsersFilter),
                nameof(ShowTime),
                nameof(PublishDate),
                nameof(DisplayArchiveDate),
                nameof(CreationDate),
                nameof(Creator),
            };
        }
    }

    public class BLNewsTextParameter
    {
        public BLNewsTextParameter(TransportLayer.TNewsTextParameter newsTextParameter)
        {
            Description = newsTextParameter.description;
            Tag = newsTextParameter.tag;
        }

        public string Description { get; }
        public string Tag { get; }
    }

    internal class NewsReportPropertiesDescriptor : ReportObjectPropertiesDescriptor<BLNewsListItem>
    {
        public override void Configure()
        {
            // Both date columns share the same value formatter and colour formatter.
            WithProperty(news => news.PublishDate).HasValueFormatter(FormatPlannedDate).HasColorFormatter(FormatPlannedDateColor);
            WithProperty(news => news.DisplayArchiveDate).HasValueFormatter(FormatPlannedDate).HasColorFormatter(FormatPlannedDateColor);
        }

        private static string FormatPlannedDate(PlannedDateTime plannedDateTime)
        {
            // The stored value is converted to local time, then printed with the general short
            // date-time pattern "g".
            var dateTime = GetLocalDateTime(plannedDateTime.Value);
            return dateTime.ToString("g");
        }

        private static Color? FormatPlannedDateColor(PlannedDateTime plannedDateTime)
        {
            // Actual dates keep the default colour (null); planned ones are shown in gray.
            if (!plannedDateTime.Planned)
            {
                return null;
            }

            return Color.Gray;
        }
    }
}
