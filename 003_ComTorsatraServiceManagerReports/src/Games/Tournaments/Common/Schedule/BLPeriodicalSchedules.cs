using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;
using NodaTime;
using NodaTime.Extensions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    /// <summary>
    /// Периодическое расписание, которое запускает задачу, через каждые <see cref="EveryTime"/> в указанном диапазоне времени.
    /// </summary>
    internal class BLHourlySchedule : BLBasePeriodicalSchedule
    {
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BLHourlySchedule"/>.
        /// </summary>
        /// <param name="server">Сервер.</param>
        public BLHourlySchedule(IServer server)
            : base(SessionDataCache.Instance[server].Constants.ScheduleTypes.Hourly)
        {
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BLHourlySchedule"/>.
        /// </summary>
        /// <param name="transport">Транспортный объект.</param>
        public BLHourlySchedule(THourlySchedule transport)
            : base(transport)
        {
            // The transport carries the interval in whole milliseconds; CreateTransport casts it
            // back to int, so an interval over about 24.8 days does not survive the round trip.
            EveryTime = Duration.FromMilliseconds(transport.everyTime);
        }

        /// <summary>
        /// Получает или задаёт интервал времени, в котором запускается задача.
        /// </summary>
        public Duration EveryTime { get; set; }

        /// <summary>
        /// Создаёт транспортный объект.
        /// </summary>
        /// <returns>Транспортный объект.</returns>
        public override TBaseSchedule CreateTransport()
        {
            var transport = new THourlySchedule
            {
                everyTime = (int)EveryTime.TotalMilliseconds
            };
            InitTransport(transport);
            return transport;
        }

        /// <summary>
        /// Форматирует периодичность расписания.
        /// </summary>
        /// <returns>Отформатированная строка.</returns>
        protected override string FormatPeriodicity()
        {
            // Exactly one hour gets its own wording so the summary does not read "every 1 hours".
            if (EveryTime == Duration.FromHours(1))
            {
                return "every hour";
            }

            // Hours and Minutes are components, not totals: a 25-hour interval gives Hours 1 and
            // is shown as "every 1 hours", because days and seconds are dropped.
            int hours = EveryTime.Hours;
            int minutes = EveryTime.Minutes;
            if (minutes == 0)
            {
                return $"every {hours} hours";
            }

            // 90 minutes gives "every 1h 30min"; 45 minutes gives "every 45min" because the hour
            // part is zero.
            return hours > 0 && minutes > 0 ? $"every {hours}h {minutes}min" : $"every {minutes}min";
        }
    }

    /// <summary>
    /// Периодическое расписание, которое запускает задачу, через каждый день в определённые месяцы, в указанном диапазоне дат.
    /// </summary>
    internal class BLMonthlySchedule : BLBasePeriodicalSchedule
    {
        private const int MONTH_COUNT = 12;
        private readonly BLConstants constants;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BLMonthlySchedule"/>.
        /// </summary>
        /// <param name="server">Сервер.</param>
        public BLMonthlySchedule(IServer server)
            : base(SessionDataCache.Instance[server].Constants.ScheduleTypes.Monthly)
        {
            // The constants are kept because CreateTransport needs the day-of-month type ids again
            // when it maps TypeDayOfMonth back to a GUID.
            constants = SessionDataCache.Instance[server].Constants;
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BLMonthlySchedule"/>.
        /// </summary>
        /// <param name="transport">Транспортный объект.</param>
        /// <param name="server">Сервер.</param>
        public BLMonthlySchedule(TMonthlySchedule transport, IServer server)
            : base(transport)
        {
            constants = SessionDataCache.Instance[server].Constants;
            DayOfMonth = transport.dayOfMonth;
            MonthOfYear = transport.monthOfYear.ToList();
            // The server sends the week-in-month type as a GUID; the converter maps it onto the
            // local enum using this server's constants.
            TypeDayOfMonth = new TypeDayOfMonthEnumConverter(constants.DayOfMonthTypes).CreateEnum(TLConverterBase.GetBaseGUID(transport.typeDayOfMonth));
            WeekdayOfMonth = transport.weekdayOfMonth;
        }

        /// <summary>
        /// Получает или задаёт день месяца, в который запускается задача.
        /// </summary>
        public int DayOfMonth { get; set; }

        /// <summary>
        /// Получает или задаёт месяцы в году, когда запускается задача.
        /// </summary>
        public IReadOnlyList<int> MonthOfYear { get; set; }

        /// <summary>
        /// Получает или задаёт тип дня недели в месяце, в который запускается задача.
        /// </summary>
        public TypeDayOfMonth? TypeDayOfMonth { get; set; }

        /// <summary>
        /// Получает или задаёт день в месяце, по дню недели.
        /// </summary>
        public int WeekdayOfMonth { get; set; }

        /// <summary>
        /// Создаёт транспортный объект.
        /// </summary>
        /// <returns>Транспортный объект.</returns>
        public override TBaseSchedule CreateTransport()
        {
            var transport = new TMonthlySchedule
            {
                dayOfMonth = DayOfMonth,
                monthOfYear = MonthOfYear.ToArray(),
                weekdayOfMonth = WeekdayOfMonth
            };
            // With no TypeDayOfMonth the typeDayOfMonth field is left unset in the transport.
            if (TypeDayOfMonth.HasValue)
            {
                transport.typeDayOfMonth = TLConverter.PrepareGuid(new TypeDayOfMonthEnumConverter(constants.DayOfMonthTypes).CreateId(TypeDayOfMonth.Value));
            }

            InitTransport(transport);
            return transport;
        }

        /// <summary>
        /// Форматирует периодичность расписания.
        /// </summary>
        /// <returns>Отформатированная строка.</returns>
        protected override string FormatPeriodicity()
        {
            string days = FormatDays();
            string months = FormatMonths();
            return $"every {days} of {months}";
        }

        private string FormatDays()
        {
            // A positive DayOfMonth means a fixed calendar day; zero or less switches to the
            // weekday form, for example "first Monday".
            if (DayOfMonth > 0)
            {
                return FormatNumeral(DayOfMonth);
            }

            // WeekdayOfMonth is read as an ISO day number, so 1 is Monday and 7 is Sunday.
            var weekday = (IsoDayOfWeek)WeekdayOfMonth;
            string dayName = DateTimeFormatInfo.InvariantInfo.GetDayName(weekday.ToDayOfWeek());
            // The enum name is lower-cased, so Last with Friday gives "last Friday"; a null
            // TypeDayOfMonth leaves an empty word before the day name.
            return $"{TypeDayOfMonth.ToString().ToLower()} {dayName}";
        }

        private static string FormatNumeral(int number)
        {
            int lastTwoDigits = number % 100;
            // 11, 12 and 13 take "th" even though they end in 1, 2 and 3, so 11 gives "11th" and
            // 111 gives "111th"; this check must stay before the switch.
            if (lastTwoDigits >= 11 && lastTwoDigits <= 13)
            {
                return $"{number}th";
            }

            switch (number % 10)
            {
                case 1:
                    return $"{number}st";

                case 2:
                    return $"{number}nd";

                case 3:
                    return $"{number}rd";

                default:
                    return $"{number}th";
            }
        }

        private string FormatMonths()
        {
            // All twelve months collapse to "every month", so the full phrase reads "every 3rd of
            // every month".
            if (MonthOfYear.Count == MONTH_COUNT)
            {
                return "every month";
            }

            if (MonthOfYear.Count == 1)
            {
                int month = MonthOfYear.Single();
                return DateTimeFormatInfo.InvariantInfo.GetMonthName(month);
            }

            var change = new List<string>();
            // Months are sorted first so GroupConsecutive sees runs; runs of three or more become
            // ranges, shorter ones stay single. For 1, 2, 3, 4, 6, 7 the result is "Jan–Apr, Jun,
            // Jul".
            foreach (var group in MonthOfYear.OrderBy(day => day).GroupConsecutive().Select(group => group.ToList()))
            {
                if (group.Count < 3)
                {
                    change.AddRange(group.Select(GetMonthShortName));
                }
                else
                {
                    string start = GetMonthShortName(group.First());
                    string end = GetMonthShortName(group.Last());

                    change.Add($"{start}{'–'}{end}");
                }
            }

            return string.Join(", ", change);
        }

        private static string GetMonthShortName(int month)
        {
            return DateTimeFormatInfo.InvariantInfo.GetAbbreviatedMonthName(month);
        }
    }

    /// <summary>
    /// Расписание, которое запускает задачу один раз в указанные дату и время.
    /// </summary>
    internal class BLOnceSchedule : BLBaseSchedule
    {
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BLOnceSchedule"/>.
        /// </summary>
        /// <param name="server">Сервер.</param>
        public BLOnceSchedule(IServer server)
            : base(SessionDataCache.Instance[server].Constants.ScheduleTypes.Once)
        {
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BLOnceSchedule"/>.
        /// </summary>
        /// <param name="transport">Транспортный объект.</param>
        public BLOnceSchedule(TOnceSchedule transport)
            : base(transport)
        {
            // Server instants are stored as local date-times in the schedule's time zone, so they
            // are shown as wall-clock times.
            StartDates = transport.startDates.Select(date => TLConverter.GetInstant(date).InZone(TimeZone).LocalDateTime).ToList();
        }

        /// <summary>
        /// Получает или задаёт дату и время, в которые запускается задача.
        /// </summary>
        public ICollection<LocalDateTime> StartDates { get; set; }

        /// <summary>
        /// Создаёт транспортный объект.
        /// </summary>
        /// <returns>Транспортный объект.</returns>
        public override TBaseSchedule CreateTransport()
        {
            var transport = new TOnceSchedule
            {
                startDates = StartDates.Select(date => TLConverter.PrepareDateTime(date.InZoneStrictly(TimeZone).ToInstant())).ToArray()
            };
            InitTransport(transport);
            return transport;
        }

        /// <summary>
        /// Форматирует расписание в строку.
        /// </summary>
        /// <returns>Отформатированная строка.</returns>
        protected override string ToSingleLineString()
        {
            // Only the three earliest start times are shown, grouped by date, so two times on one
            // day share a single date: "05.03.2024 10:00, 12:00".
            var firstDates = StartDates.OrderBy(start => start).Take(3).GroupBy(start => start.Date, start => start.TimeOfDay)
                                       .Select(FormatDate);
            string dates = string.Join(", ", firstDates);
            // The ellipsis depends on the number of start times, not on the number of dates shown.
            string postfix = StartDates.Count > 3 ? "..." : string.Empty;
            string timeZone = TimeZone.GetShortName();
            return $"{dates}{postfix} {timeZone}";
        }

        /// <summary>
        /// Форматирует расписание в строку.
        /// </summary>
        /// <param name="maxLines">Максимальное количество строк для форматирования.</param>
        /// <returns>Отформатированная строка.</returns>
        protected override string ToMultipleLineString(int? maxLines)
        {
            string timeZone = TimeZone.GetShortName();
            var allDates = StartDates.OrderBy(start => start).GroupBy(start => start.Date, start => start.TimeOfDay).ToList();
            int totalDatesCount = allDates.Count;
            // A null maxLines shows every date; each line is one date with all its times.
            var firstDates = allDates.Take(maxLines ?? totalDatesCount).Select(start => $"{FormatDate(start)} {timeZone}");
            string change = string.Join(Environment.NewLine, firstDates);
            // When maxLines is null the comparison is false, so no ellipsis is added.
            string postfix = totalDatesCount > maxLines ? "..." : string.Empty;
            return $"{change}{postfix}";
        }

        private static string FormatDate(IGrouping<LocalDate, LocalTime> timesByDate)
        {
            var date = timesByDate.Key;
            string change = string.Join(", ", timesByDate.Select(time => $"{time:HH:mm}"));
            return $"{date:dd.MM.yyyy} {change}";
        }
    }

    /// <summary>
    /// Периодическое расписание, которое запускает задачу, каждые одну или несколько недель, в определённые дни недели, в указанном диапазоне дат.
    /// </summary>
    internal class BLWeeklySchedule : BLBasePeriodicalSchedule
    {
        private const int DAY_IN_WEEK_COUNT = 7;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BLWeeklySchedule"/>.
        /// </summary>
        /// <param name="server">Сервер.</param>
        public BLWeeklySchedule(IServer server)
            : base(SessionDataCache.Instance[server].Constants.ScheduleTypes.Weekly)
        {
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BLWeeklySchedule"/>.
        /// </summary>
        /// <param name="transport">Транспортный объект.</param>
        public BLWeeklySchedule(TWeeklySchedule transport)
            : base(transport)
        {
            DaysOfWeek = transport.daysOfWeek.ToList();
            EveryWeeks = transport.everyWeeks;
        }

        /// <summary>
        /// Получает или задаёт дни недели, в которые запускается задача.
        /// </summary>
        public IReadOnlyList<int> DaysOfWeek { get; set; }

        /// <summary>
        /// Получает или задаёт количество недель между запусками задачи. Если значение <see cref="EveryWeeks" /> равно 1, то задача каждую неделю, 2 – через неделю, 3 – каждые три недели и т.д.
        /// </summary>
        public int EveryWeeks { get; set; }

        /// <summary>
        /// Создаёт транспортный объект.
        /// </summary>
        /// <returns>Транспортный объект.</returns>
        public override TBaseSchedule CreateTransport()
        {
            var transport = new TWeeklySchedule
            {
                daysOfWeek = DaysOfWeek.ToArray(),
                everyWeeks = EveryWeeks
            };
            InitTransport(transport);
            return transport;
        }

        /// <summary>
        /// Форматирует периодичность расписания.
        /// </summary>
        /// <returns>Отформатированная строка.</returns>
        protected override string FormatPeriodicity()
        {
            string change = EveryWeeks == 1 ? "every week" : $"every {EveryWeeks} weeks";
            if (DaysOfWeek.Count == DAY_IN_WEEK_COUNT)
            {
                return change;
            }

            string daysOfWeek = FormatDaysOfWeek();
            return $"{change} on {daysOfWeek}";
        }

        private string FormatDaysOfWeek()
        {
            if (DaysOfWeek.Count == 1)
            {
                var isoDay = (IsoDayOfWeek)DaysOfWeek.Single();
                return DateTimeFormatInfo.InvariantInfo.GetDayName(isoDay.ToDayOfWeek());
            }

            var change = new List<string>();
            foreach (var group in DaysOfWeek.OrderBy(day => day).GroupConsecutive().Select(group => group.ToList()))
            {
                if (group.Count < 3)
                {
                    change.AddRange(group.Select(GetWeekDayShortName));
                }
                else
                {
                    string start = GetWeekDayShortName(group.First());
                    string end = GetWeekDayShortName(group.Last());

                    change.Add($"{start}{'–'}{end}");
                }
            }

            return string.Join(", ", change);
        }

        private static string GetWeekDayShortName(int isoDay)
        {
            return DateTimeFormatInfo.InvariantInfo.GetAbbreviatedDayName(((IsoDayOfWeek)isoDay).ToDayOfWeek());
        }
    }
}
