using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// A contest setting as the editor reads and writes it: type and parameters, schedule, status,
    /// final prize payment, visibility, and what the server reports of its contests.
    /// </summary>
    internal class ContestSetting
    {
        public BLBaseGUID Id { get; set; }

        public ContestType ContestType { get; set; }

        public ContestSettingParameters ContestSettingParameters { get; set; }

        public ContestSchedule Schedule { get; set; }

        /// <summary>
        /// The setting's name and description by language.
        /// </summary>
        public IReadOnlyList<ContestLocalizedContent> Content { get; set; } = new List<ContestLocalizedContent>();

        public ContestSettingStatus Status { get; set; }

        public bool RegistrationRequired { get; set; }

        public BLBaseGUID GamesFilterRuleGuid { get; set; }

        public BLBaseGUID PlayersFilterRuleGuid { get; set; }

        public bool AutomaticPrizePayment { get; set; }

        public BLBaseGUID PaytableTemplateId { get; set; }

        /// <summary>
        /// The instant prize of the contest types that pay one; null for none.
        /// </summary>
        public BLBaseBonusSetting InstantPrize { get; set; }

        public Money? PayoutLimit { get; set; }

        /// <summary>
        /// What the setting's contests paid in total, converted to one wallet; read only.
        /// </summary>
        public Money? ConvertedTotalPaid { get; set; }

        /// <summary>
        /// The current amount of a cash drop V2 jackpot when it differs from the setting's amount.
        /// </summary>
        public Money? CashDropJackpotAmount { get; set; }

        public IEnumerable<string> AvailableOnFace { get; set; } = new List<string>();

        public bool VisibleOnlyByPlayerFilter { get; set; }

        public bool HiddenContests { get; set; }

        public int ShowInactiveContestsPeriod { get; set; }

        public ShowInactiveContestsPeriodType? ShowInactiveContestsPeriodType { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// The latest contest of the setting; null when it has none running.
        /// </summary>
        public CurrentContest CurrentContest { get; set; }

        public bool HasContests { get; set; }
    }
}
