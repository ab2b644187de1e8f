/*
 * Builds a ContestSetting from the server's TContestSetting and back, field by field. Ids such as
 * the contest type are resolved through the server's cached constants. The parameters go through
 * CreateParameters or CreateParametersTransport, which pick a converter by runtime type and throw
 * for any type they do not list. ConvertedTotalPaid, CurrentContest and HasContests are read but
 * not written back.
 */
using System;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.PokerHighHandBonusParameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.PokerHighHandBonusParameters.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Transport
{
    /// <summary>
    /// Converts a contest setting between the model and the server's transport. The parameters go
    /// by their own converters: cash drop, cash drop V2, lottery, tournaments leaderboard table, high
    /// combination, high-hand bonus and mission-based; parameters of another kind are refused.
    /// </summary>
    internal static class ContestSettingTransportConverter
    {
        public static ContestSetting Create(this TContestSetting transport, IServer server)
        {
            // The constants feed the contest type converter; the parameter and schedule converters
            // take the server itself.
            var constants = SessionDataCache.Instance[server].Constants;
            return new ContestSetting
            {
                Id = transport.guid.GetBaseGUID(),
                ContestType = new ContestTypeEnumConverter(constants.ContestTypeIds).CreateEnumOrUnknown(transport.contestType.GetBaseGUID()),
                Content = (transport.content ?? new TContestContent[0])
                    .Select(content => new ContestLocalizedContent(new LanguageCode(content.languageCode), content.name, content.description))
                    .ToList(),
                ContestSettingParameters = CreateParameters(transport.parameters, server),
                Schedule = transport.schedule.Create(server),
                Status = transport.enabled ? ContestSettingStatus.Enabled : ContestSettingStatus.Disabled,
                RegistrationRequired = transport.registrationRequired,
                GamesFilterRuleGuid = transport.gamesFilterRule.GetBaseGUID(),
                PlayersFilterRuleGuid = transport.playersFilterRule.GetBaseGUID(),
                AutomaticPrizePayment = transport.automaticPrizePayment,
                PaytableTemplateId = transport.paytableTemplate.GetBaseGUID(),
                PayoutLimit = transport.payoutLimit.GetMoneyNullable(),
                ConvertedTotalPaid = transport.convertedTotalPaid.GetMoneyNullable(),
                CashDropJackpotAmount = transport.cashDropJackpotAmount.GetMoneyNullable(),
                AvailableOnFace = transport.availableOnFace ?? new string[0],
                VisibleOnlyByPlayerFilter = transport.visibleOnlyByPlayerFilter,
                HiddenContests = transport.hiddenContests,
                ShowInactiveContestsPeriod = transport.showInactiveContestsPeriod,
                ShowInactiveContestsPeriodType = transport.showInactiveContestsPeriodType == null
                    ? (ShowInactiveContestsPeriodType?)null
                    : (ShowInactiveContestsPeriodType)Enum.Parse(typeof(ShowInactiveContestsPeriodType), transport.showInactiveContestsPeriodType, true),
                Priority = transport.priority,
                CurrentContest = transport.currentContest == null
                    ? null
                    : new CurrentContest(ParseStatus(transport.currentContest.status), transport.currentContest.finishDate),
                HasContests = transport.hasContests
            };
        }

        public static TContestSetting CreateTransport(this ContestSetting setting, IServer server)
        {
            var constants = SessionDataCache.Instance[server].Constants;
            return new TContestSetting
            {
                guid = setting.Id?.PrepareGuid(),
                contestType = new ContestTypeEnumConverter(constants.ContestTypeIds).CreateId(setting.ContestType).PrepareGuid(),
                content = setting.Content
                    .Select(content => new TContestContent { languageCode = content.LanguageCode.Code, name = content.Name, description = content.Description })
                    .ToArray(),
                parameters = CreateParametersTransport(setting.ContestSettingParameters, constants),
                schedule = setting.Schedule.Create(server),
                enabled = setting.Status == ContestSettingStatus.Enabled,
                registrationRequired = setting.RegistrationRequired,
                gamesFilterRule = setting.GamesFilterRuleGuid?.PrepareGuid(),
                playersFilterRule = setting.PlayersFilterRuleGuid?.PrepareGuid(),
                automaticPrizePayment = setting.AutomaticPrizePayment,
                paytableTemplate = setting.PaytableTemplateId?.PrepareGuid(),
                payoutLimit = setting.PayoutLimit.PrepareMoney(),
                cashDropJackpotAmount = setting.CashDropJackpotAmount.PrepareMoney(),
                availableOnFace = setting.AvailableOnFace.ToArray(),
                visibleOnlyByPlayerFilter = setting.VisibleOnlyByPlayerFilter,
                hiddenContests = setting.HiddenContests,
                showInactiveContestsPeriod = setting.ShowInactiveContestsPeriod,
                showInactiveContestsPeriodType = setting.ShowInactiveContestsPeriodType?.ToString().ToUpperInvariant(),
                priority = setting.Priority
            };
        }

        private static ContestSettingParameters CreateParameters(TBaseTransportObject transport, IServer server)
        {
            // The first matching case wins. A null transport gives null parameters instead of
            // throwing.
            switch (transport)
            {
                case null:
                    return null;
                case TCashDropParameters cashDrop:
                    return cashDrop.Create(server);
                case TCashDropV2Parameters cashDropV2:
                    return cashDropV2.Create(server);
                case TLotteryParameters lottery:
                    return lottery.Create();
                case TTltParameters tlt:
                    return tlt.Create(server);
                case THclParameters hcl:
                    return hcl.Create(server);
                case THhbParameters hhb:
                    return hhb.Create();
                case TMissionBasedParameters missionBased:
                    return missionBased.Create(server);
                default:
                    // Any unlisted transport type throws, and the message names its type.
                    throw new ArgumentOutOfRangeException(nameof(transport), $"No converter for contest parameters {transport.GetType().Name}");
            }
        }

        private static TBaseTransportObject CreateParametersTransport(ContestSettingParameters parameters, BLConstants constants)
        {
            // Unlike loading, null parameters are not accepted here: they reach the default case
            // and throw, and the ?. keeps the message from failing on them.
            switch (parameters)
            {
                case CashDropContestSettingParameters cashDrop:
                    // Only the cash drop and mission-based converters need the constants.
                    return cashDrop.CreateTransport(constants);
                case CashDropV2ContestSettingParameters cashDropV2:
                    return cashDropV2.ConvertToTransport(constants);
                case LotteryContestSettingParameters lottery:
                    return lottery.CreateTransport();
                case TournamentLbpTableContestSettingParameters tlt:
                    return tlt.CreateTransport();
                case HighHandAccumulateLbpContestSettingParameters hcl:
                    return hcl.CreateTransport();
                case PokerHighHandBonusContestSettingParameters hhb:
                    return hhb.CreateTransport();
                case MissionBasedContestSettingParameters missionBased:
                    return missionBased.CreateTransport(constants);
                default:
                    throw new ArgumentOutOfRangeException(nameof(parameters), $"No converter for contest parameters {parameters?.GetType().Name}");
            }
        }

        /// <summary>
        /// "READY_TO_PAY" and the like to the contest status.
        /// </summary>
        private static ContestStatus ParseStatus(string status)
        {
            // Underscores are removed and case is ignored, so "READY_TO_PAY" becomes "READYTOPAY"
            // and would match a member named ReadyToPay. A null status throws from Replace, and an
            // unknown name throws from Enum.Parse.
            return (ContestStatus)Enum.Parse(typeof(ContestStatus), status.Replace("_", string.Empty), true);
        }
    }
}
