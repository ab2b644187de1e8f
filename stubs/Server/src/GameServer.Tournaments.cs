// Stands in for the operator's game server: the tournament payout tables and settings, the start
// schedules, the search of tournaments and the prizes of canceled tournaments.
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;

using NodaTime;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string PAYOUT_TABLES = "payoutTables";

        private const string TOURNAMENT_SETTINGS = "tournamentSettings";

        private const string TOURNAMENTS = "tournaments";

        private const string CANCELED_TOURNAMENTS = "canceledTournaments";

        private const string PRIZE_DISTRIBUTIONS = "prizeDistributions";

        private const string TOURNAMENT_OPTIONS = "tournamentOptions";

        /// <summary>
        /// A schedule makes at most this many starts when its timeline is asked for.
        /// </summary>
        private const int MAX_SCHEDULE_STARTS = 10000;

        /// <summary>
        /// Payout tables are kept in "payoutTables"; a table is editable while no setting of
        /// "tournamentSettings" uses it. Tournaments (with their setting's id) are the rows of
        /// "tournaments", canceled ones the rows of "canceledTournaments" (data/tournaments.json).
        /// Schedules are worked out from their own fields.
        /// </summary>
        private void AnswerTournaments()
        {
            AnswerGet<TPayoutStructure>(MethodIdCM.GET_PAYOUT_TABLE, PAYOUT_TABLES);
            methods.Add(MethodIdCM.GET_PAYOUT_TABLE_ITEMS.Name, args => GetPayoutTableItems((TPayoutStructureItemsFilter)args[0]));
            methods.Add(MethodIdCM.CREATE_PAYOUT_TABLE.Name, args => SavePayoutTable((TPayoutStructure)args[0], true));
            methods.Add(MethodIdCM.UPDATE_PAYOUT_TABLE.Name, args => SavePayoutTable((TPayoutStructure)args[0], false));
            AnswerGet<TTournamentSetting>(MethodIdCM.GET_TOURNAMENT_SETTING, TOURNAMENT_SETTINGS);
            methods.Add(MethodIdCM.SAVE_TOURNAMENT_SETTING.Name, args => SaveTournamentSetting((TTournamentSetting)args[0]));
            methods.Add(MethodIdCM.FIND_TOURNAMENT.Name, args => FindTournaments((TFindTournamentsArgs)args[0]));
            methods.Add(MethodIdCM.FIND_TOURNAMENT_BY_IDS.Name, args => FindTournamentsByIds((TGuid[])args[0]));
            AnswerGet<TCanceledTournamentState>(MethodIdCM.GET_CANCELED_TOURNAMENT_STATE, CANCELED_TOURNAMENTS);
            methods.Add(MethodIdCM.CALCULATE_PRIZE_DISTRIBUTION_RULE_PARAMETERS.Name, args => CalculateRuleParameters((TCanceledTournamentCalculateRuleParametersArgs)args[0]));
            methods.Add(MethodIdCM.DISTRIBUTE_CANCELED_TOURNAMENT_PRIZES.Name, args => DistributePrizes((TCanceledTournamentDistributePrizesArgs)args[0]));
            methods.Add(MethodIdCM.GET_SHOW_CANCELED_TOURNAMENTS_TIMEOUT.Name, args => new ServerCallReply(new object[]
            {
                new TShowCanceledTournamentsTimeout { minutes = (int?)store.Rows(TOURNAMENT_OPTIONS).FirstOrDefault()?["showCanceledTournamentsMinutes"] ?? 0 }
            }));
            dictionaryMethods.Add(DictionaryServiceMethodIdCM.GET_TOURNAMENT_SCHEDULE_NEXT_START.Name, args => GetNextStart((TGetTournamentScheduleNextStartArgs)args[0]));
            dictionaryMethods.Add(DictionaryServiceMethodIdCM.GET_TOURNAMENT_SCHEDULE_TIMELINE.Name, args => GetTimeline((TGetTournamentScheduleTimelineArgs)args[0]));
            dictionaryMethods.Add(DictionaryServiceMethodIdCM.GET_ACTIVE_AND_COMPLETED_TOURNAMENTS_BY_SETTINGS.Name, args => GetActiveAndCompleted((TGuid)args[0], (int)args[1]));
        }

        /// <summary>
        /// Keeps a new setting (one without a guid) as a virgin one with a new guid, and a changed one
        /// with its kept status; an unknown setting is refused.
        /// </summary>
        private ServerCallReply SaveTournamentSetting(TTournamentSetting setting)
        {
            var kept = setting.guid?.value == null ? null : store.Get<TTournamentSetting>(TOURNAMENT_SETTINGS, setting.guid);
            if (setting.guid?.value != null && kept == null)
            {
                return Refuse("NOT_FOUND");
            }

            setting.status = kept?.status ?? new TGuid { value = SETTING_STATUS_VIRGIN };
            return new ServerCallReply(changedObjects: new object[] { store.Save(TOURNAMENT_SETTINGS, setting) });
        }

        private ServerCallReply GetPayoutTableItems(TPayoutStructureItemsFilter filter)
        {
            var items = store.List<TPayoutStructure>(PAYOUT_TABLES, filter).Select(ToPayoutTableItem).ToList<object>();
            return new ServerCallReply(items, totalRecords: items.Count);
        }

        /// <summary>
        /// A new table gets an id; a changed one must exist and be used by no setting yet.
        /// </summary>
        private ServerCallReply SavePayoutTable(TPayoutStructure table, bool create)
        {
            if (create)
            {
                table.guid = null;
            }
            else if (store.Get<TPayoutStructure>(PAYOUT_TABLES, table.guid) == null)
            {
                return Refuse("NOT_FOUND");
            }
            else if (IsPayoutTableUsed(table.guid))
            {
                return Refuse("PAYOUT_TABLE_IN_USE");
            }

            var stored = store.Save(PAYOUT_TABLES, table);
            return new ServerCallReply(changedObjects: new object[] { ToPayoutTableItem(stored) });
        }

        private TPayoutStructureItem ToPayoutTableItem(TPayoutStructure table)
        {
            return new TPayoutStructureItem
            {
                guid = table.guid,
                name = table.name,
                structureType = table.structureType,
                editable = !IsPayoutTableUsed(table.guid)
            };
        }

        private bool IsPayoutTableUsed(TGuid tableId)
        {
            return store.Rows(TOURNAMENT_SETTINGS).Any(row => IdOf(row["payoutTableId"]) == tableId?.value);
        }

        /// <summary>
        /// The tournaments of the kinds and statuses asked (any when none is asked) whose name or id
        /// contains the mask, in any case.
        /// </summary>
        private ServerCallReply FindTournaments(TFindTournamentsArgs args)
        {
            var types = (args.tourneyType ?? new TGuid[0]).Select(type => type.value).ToList();
            var statuses = (args.status ?? new TGuid[0]).Select(status => status.value).ToList();
            var found = store.List<TTournamentShortInfo>(TOURNAMENTS, null)
                .Where(tournament => types.Count == 0 || types.Contains(tournament.caption?.tourneyType?.value))
                .Where(tournament => statuses.Count == 0 || statuses.Contains(tournament.status?.value))
                .Where(tournament => string.IsNullOrEmpty(args.mask)
                                     || (tournament.caption?.name ?? string.Empty).IndexOf(args.mask, StringComparison.OrdinalIgnoreCase) >= 0
                                     || tournament.guid.value.IndexOf(args.mask, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToList<object>();
            return new ServerCallReply(found, totalRecords: found.Count);
        }

        private ServerCallReply FindTournamentsByIds(TGuid[] ids)
        {
            var wanted = ids.Select(id => id.value).ToList();
            var found = store.List<TTournamentShortInfo>(TOURNAMENTS, null).Where(tournament => wanted.Contains(tournament.guid.value)).ToList<object>();
            return new ServerCallReply(found, totalRecords: found.Count);
        }

        /// <summary>
        /// Refuses a rule the canceled tournament does not allow; otherwise tells what the rule pays
        /// each of the tournament's players ("tournamentPlayers", their chips the finishing stack)
        /// out of the prize pool: each player's contribution (the tournament's total cost in
        /// "tournaments") and the overlay left. Half equally, half by chips; the lowest prize (a
        /// contribution) to each, the rest by chips; the contributions back; nothing (the pool goes
        /// to the house); a ticket to each.
        /// </summary>
        private ServerCallReply CalculateRuleParameters(TCanceledTournamentCalculateRuleParametersArgs args)
        {
            var state = store.Get<TCanceledTournamentState>(CANCELED_TOURNAMENTS, args.tournamentGuid);
            if (state == null)
            {
                return Refuse("NOT_FOUND");
            }

            if (!IsRuleAllowed(state, args.distributionRule))
            {
                return Refuse("RULE_NOT_ALLOWED");
            }

            var players = store.List<TTournamentPlayer>(TOURNAMENT_PLAYERS, null).Where(player => player.tournamentId?.value == state.guid.value).ToList();
            var contribution = Number(store.Get<TTournamentShortInfo>(TOURNAMENTS, state.guid)?.caption?.totalCost);
            var pool = players.Count * contribution + Number(state.remainingOverlay);
            var chips = players.Sum(player => Number(player.finishingStack));
            var rule = ConstantName("prizesDistributionRules", args.distributionRule);
            string Amount(decimal amount) => amount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            string Payout(TTournamentPlayer player)
            {
                var share = chips == 0 ? 0m : Number(player.finishingStack) / chips;
                switch (rule)
                {
                    case "halfEquallyHalfByChips":
                        return Amount(pool / 2 / players.Count + pool / 2 * share);
                    case "lowestPrizeRestByChips":
                        return Amount(contribution + (pool - players.Count * contribution) * share);
                    case "returnContributions":
                        return Amount(contribution);
                    case "ticketToAll":
                        return "a ticket";
                    default:
                        return Amount(0m);
                }
            }

            var memo = new[] { $"Rule: {rule}", $"Prize pool: {Amount(pool)}" }.Concat(players.Select(player => $"{player.user?.account}: {Payout(player)}"));
            var parameters = new TPrizeDistributionRuleParameters { memoText = memo.Select(text => new TTextSource { text = text }).ToArray() };
            return new ServerCallReply(new object[] { parameters });
        }

        /// <summary>
        /// Keeps how the prizes were distributed, once per tournament, and whether the tournament
        /// stays shown in the lobby.
        /// </summary>
        private ServerCallReply DistributePrizes(TCanceledTournamentDistributePrizesArgs args)
        {
            var state = store.Get<TCanceledTournamentState>(CANCELED_TOURNAMENTS, args.tournamentGuid);
            if (state == null)
            {
                return Refuse("NOT_FOUND");
            }

            if (!IsRuleAllowed(state, args.distributionRule))
            {
                return Refuse("RULE_NOT_ALLOWED");
            }

            if (store.Get<TPrizeDistribution>(PRIZE_DISTRIBUTIONS, args.tournamentGuid) != null)
            {
                return Refuse("PRIZES_ALREADY_DISTRIBUTED");
            }

            store.Save(PRIZE_DISTRIBUTIONS, new TPrizeDistribution
            {
                guid = args.tournamentGuid,
                prizeDistributionRule = args.distributionRule,
                minutesBeforeHiding = args.minutesBeforeHiding
            });
            state.visibility = args.showTournamentInLobby;
            store.Save(CANCELED_TOURNAMENTS, state);
            return new ServerCallReply();
        }

        /// <summary>
        /// How the prizes of a canceled tournament (its guid) were distributed.
        /// </summary>
        private class TPrizeDistribution : TBaseTransportObject
        {
            public TGuid guid;

            public TGuid prizeDistributionRule;

            public int minutesBeforeHiding;
        }

        private static bool IsRuleAllowed(TCanceledTournamentState state, TGuid rule)
        {
            return (state.allowedDistributionRules ?? new TGuid[0]).Any(allowed => allowed.value == rule?.value);
        }

        private string ConstantName(string group, TGuid id)
        {
            return (string)store.Rows("constants").FirstOrDefault(row => (string)row["group"] == group && IdOf(row["guid"]) == id?.value)?["name"];
        }

        /// <summary>
        /// The value of a guid field of a stored row; null when the field is unset.
        /// </summary>
        private static string IdOf(Newtonsoft.Json.Linq.JToken guid)
        {
            return (string)(guid as Newtonsoft.Json.Linq.JObject)?["value"];
        }

        /// <summary>
        /// The first start of the schedule after the date; none when it starts no more.
        /// </summary>
        private ServerCallReply GetNextStart(TGetTournamentScheduleNextStartArgs args)
        {
            var from = Instant.FromDateTimeUtc(DateTime.SpecifyKind(args.fromDate, DateTimeKind.Utc));
            var next = GetStarts(args.schedule, from).Take(1).ToList();
            return new ServerCallReply(next.Select(start => (object)new TTournamentScheduleNextStart { nextStart = start.ToDateTimeUtc() }).ToList());
        }

        /// <summary>
        /// The starts of the schedule from the date on, at most maxResults of them, with the last
        /// start and the count of all of them.
        /// </summary>
        private ServerCallReply GetTimeline(TGetTournamentScheduleTimelineArgs args)
        {
            var from = Instant.FromDateTimeUtc(DateTime.SpecifyKind(args.fromDate, DateTimeKind.Utc));
            var starts = GetStarts(args.schedule, from).Take(MAX_SCHEDULE_STARTS).ToList();
            var timeline = new TScheduleTimeline
            {
                rows = starts.Take(args.maxResults).Select(start => start.ToDateTimeUtc()).ToArray(),
                startsCount = starts.Count,
                lastStartDate = starts.Count == 0 ? null : NodaTime.Text.InstantPattern.ExtendedIso.Format(starts.Last())
            };
            return new ServerCallReply(new object[] { timeline });
        }

        /// <summary>
        /// The tournaments of the setting: those not completed or canceled, and the latest
        /// completed ones.
        /// </summary>
        private ServerCallReply GetActiveAndCompleted(TGuid settingId, int maxCompleted)
        {
            var completedStatuses = new[] { "completed", "canceledBeforeStart", "canceledAfter" }
                .Select(name => (string)store.Rows("constants").FirstOrDefault(row => (string)row["group"] == "tournamentStatuses" && (string)row["name"] == name)?["guid"]?["value"])
                .ToList();
            var tournaments = store.Rows(TOURNAMENTS).Where(row => IdOf(row["settingId"]) == settingId.value).ToList();
            TTournamentTimelineItem ToItem(Newtonsoft.Json.Linq.JObject row) => new TTournamentTimelineItem
            {
                guid = row["guid"].ToObject<TGuid>(),
                caption = (string)row["caption"]?["name"],
                startDate = (DateTime?)row["caption"]?["startDate"]
            };
            var timeline = new TTournamentTimeline
            {
                active = tournaments.Where(row => !completedStatuses.Contains(IdOf(row["status"]))).Select(ToItem).ToArray(),
                completed = tournaments.Where(row => completedStatuses.Contains(IdOf(row["status"]))).Select(ToItem)
                                       .OrderByDescending(item => item.startDate).Take(maxCompleted).ToArray()
            };
            return new ServerCallReply(new object[] { timeline });
        }

        /// <summary>
        /// The starts of a schedule after the instant, in order, within its finish date and
        /// maximum of starts (those already made count).
        /// </summary>
        private IEnumerable<Instant> GetStarts(TBaseSchedule schedule, Instant from)
        {
            var zone = DateTimeZoneProviders.Tzdb[schedule.timezone.id];
            var starts = schedule is TOnceSchedule once
                ? once.startDates.Select(date => Instant.FromDateTimeUtc(DateTime.SpecifyKind(date, DateTimeKind.Utc))).OrderBy(start => start)
                : GetPeriodicalStarts((TBasePeriodicalSchedule)schedule, zone);
            if (schedule is TBasePeriodicalSchedule periodical)
            {
                if (periodical.finishDate != null)
                {
                    var finish = Instant.FromDateTimeUtc(DateTime.SpecifyKind(periodical.finishDate.Value, DateTimeKind.Utc));
                    starts = starts.TakeWhile(start => start <= finish);
                }

                if (periodical.maxStarts != null)
                {
                    starts = starts.Take(Math.Max(0, periodical.maxStarts.Value - periodical.startsCount));
                }
            }

            return starts.Where(start => start > from);
        }

        private IEnumerable<Instant> GetPeriodicalStarts(TBasePeriodicalSchedule schedule, DateTimeZone zone)
        {
            var startDate = new LocalDate(schedule.startDate.year, schedule.startDate.month, schedule.startDate.day);
            var times = schedule.startTimes.Select(time => new LocalTime(time.hour, time.minute, time.second)).OrderBy(time => time).ToList();
            if (schedule is THourlySchedule hourly)
            {
                var step = Duration.FromMilliseconds(hourly.everyTime);
                for (var start = (startDate + times.First()).InZoneLeniently(zone).ToInstant(); ; start += step)
                {
                    yield return start;
                }
            }

            for (var date = startDate; date.Year <= 9998; date = date.PlusDays(1))
            {
                if (!IsStartDay(schedule, startDate, date))
                {
                    continue;
                }

                foreach (var time in times)
                {
                    yield return (date + time).InZoneLeniently(zone).ToInstant();
                }
            }
        }

        /// <summary>
        /// Whether a periodical schedule starts on the date: every n days or on weekdays or weekends;
        /// on the given ISO days of every n weeks; in the given months on a day of the month or on a
        /// weekday of the first to fourth or the last week.
        /// </summary>
        private bool IsStartDay(TBasePeriodicalSchedule schedule, LocalDate startDate, LocalDate date)
        {
            var weekend = date.DayOfWeek == IsoDayOfWeek.Saturday || date.DayOfWeek == IsoDayOfWeek.Sunday;
            switch (schedule)
            {
                case TDailySchedule daily:
                    return daily.everyDay > 0
                        ? Period.Between(startDate, date, PeriodUnits.Days).Days % daily.everyDay == 0
                        : (daily.everyWeekdays && !weekend) || (daily.everyWeekend && weekend);
                case TWeeklySchedule weekly:
                    var weeks = Period.Between(startDate.PlusDays(1 - (int)startDate.DayOfWeek), date, PeriodUnits.Days).Days / 7;
                    return weekly.daysOfWeek.Contains((int)date.DayOfWeek) && weeks % Math.Max(1, weekly.everyWeeks) == 0;
                case TMonthlySchedule monthly:
                    if (!monthly.monthOfYear.Contains(date.Month))
                    {
                        return false;
                    }

                    if (monthly.dayOfMonth > 0)
                    {
                        return date.Day == monthly.dayOfMonth;
                    }

                    if ((int)date.DayOfWeek != monthly.weekdayOfMonth)
                    {
                        return false;
                    }

                    var week = ConstantName("dayOfMonthTypes", monthly.typeDayOfMonth);
                    return week == "last"
                        ? date.PlusDays(7).Month != date.Month
                        : (date.Day - 1) / 7 == Array.IndexOf(new[] { "first", "second", "third", "fourth" }, week);
                default:
                    return false;
            }
        }
    }
}
