/*
 * Turns one transport item of the contests list into a report row. The constructor copies the
 * name, setting name, status and dates. The display attributes and GetOrderProperties decide which
 * of these are shown and in what order.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList
{
    /// <summary>
    /// A row of the contests list report: one contest, a run of a contest setting, with its status
    /// and period.
    /// </summary>
    [ClassVersion("1.0")]
    internal class ContestsListReport : BLReportBase
    {
        protected ContestsListReport(TContestsListItem transport, IServer server)
            : base(transport, server)
        {
            Name = transport.name;
            // Null when the transport has no setting or the setting's value is null, so users of
            // the id must check for null first.
            ContestSettingId = transport.contestSetting?.value == null ? null : new BLBaseGUID(transport.contestSetting);
            ContestSetting = transport.contestSettingName;
            // Enum.Parse matches the status string case-sensitively against the ContestStatus
            // names. It throws when the string is null or matches no name, and then the whole row
            // fails to build.
            Status = (ContestStatus)Enum.Parse(typeof(ContestStatus), transport.status);
            StartDate = transport.startDate;
            FinishDate = transport.finishDate;
        }

        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        protected ContestsListReport()
        {
        }

        [CommonCategory]
        [DisplayText("Name")]
        public string Name { get; }

        [CommonCategory]
        [DisplayText("Contest setting")]
        public string ContestSetting { get; }

        [CommonCategory]
        [DisplayText("Status")]
        public ContestStatus Status { get; }

        [CommonCategory]
        [DisplayText("Start date")]
        public DateTime? StartDate { get; }

        [CommonCategory]
        [DisplayText("Finish date")]
        public DateTime? FinishDate { get; }

        /// <summary>
        /// The id of the contest setting this contest is a run of.
        /// </summary>
        public BLBaseGUID ContestSettingId { get; }

        public override string GetCaption()
        {
            return "Contest";
        }

        public override string[] GetOrderProperties()
        {
            // ContestSettingId is not listed; it has no display attributes.
            return new[] { nameof(Name), nameof(ContestSetting), nameof(Status), nameof(StartDate), nameof(FinishDate) };
        }
    }
}
