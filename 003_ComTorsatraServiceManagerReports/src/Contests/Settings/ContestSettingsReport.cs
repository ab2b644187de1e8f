/*
 * A read-only row of the contest settings report, built from one server list item. The constructor
 * copies the name and the enabled flag. It resolves the contest type twice from the same GUID: as
 * a selector over the server's contest types dictionary for display, and as the ContestType enum
 * the editor opens with. When the item carries a schedule, it converts it and copies its period
 * and dates. GetOrderProperties fixes the order of the shown columns.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Transport;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// A row of the contest settings report: a setting's name, contest type, status and schedule.
    /// </summary>
    [ClassVersion("1.0")]
    internal class ContestSettingsReport : BLReportBase
    {
        /// <summary>
        /// The server's dictionary of the contest types.
        /// </summary>
        public const string CONTEST_TYPES_DICTIONARY = "DYID_CONTEST_TYPES";

        protected ContestSettingsReport(TContestSettingsListItem transport, IServer server)
            : base(transport, server)
        {
            Name = transport.name;
            // The GUID is looked up in the server dictionary named by CONTEST_TYPES_DICTIONARY to
            // give a displayable selector.
            ContestType = TLConverter.GetTypesSelector<BLBaseGUID>(CONTEST_TYPES_DICTIONARY, server, transport.contestType.GetBaseGUID(), true);
            // A GUID missing from Constants.ContestTypeIds becomes the enum's unknown value
            // instead of throwing.
            Type = new ContestTypeEnumConverter(Constants.ContestTypeIds).CreateEnumOrUnknown(transport.contestType.GetBaseGUID());
            Enabled = transport.enabled;
            // Without a schedule, SchedulePeriod, StartDate and FinishDate stay null, and the edit
            // action then falls back to OnlyOnce.
            if (transport.schedule != null)
            {
                // The schedule is converted once, and only its type and two dates are kept on the
                // row.
                var schedule = transport.schedule.Create(server);
                SchedulePeriod = schedule.Type;
                StartDate = schedule.StartDate;
                FinishDate = schedule.FinishDate;
            }
        }

        /// <summary>
        /// Leaves every property at its default value: null name, selector and dates, and Enabled
        /// false.
        /// </summary>
        protected ContestSettingsReport()
        {
        }

        [CommonCategory]
        [DisplayText("Name")]
        public string Name { get; }

        [CommonCategory]
        [DisplayText("Contest type")]
        public TypesSelector ContestType { get; }

        /// <summary>
        /// Derived from Enabled, for example enabled=false shows "Disabled". Status stands for the
        /// flag in the column list.
        /// </summary>
        [CommonCategory]
        [DisplayText("Status")]
        public string Status => Enabled ? "Enabled" : "Disabled";

        [CommonCategory]
        [DisplayText("Schedule")]
        public ContestSchedulePeriod? SchedulePeriod { get; }

        [CommonCategory]
        [DisplayText("Start date")]
        public DateTime? StartDate { get; }

        [CommonCategory]
        [DisplayText("Finish date")]
        public DateTime? FinishDate { get; }

        /// <summary>
        /// Not listed in GetOrderProperties, because Status shows this flag as text.
        /// </summary>
        public bool Enabled { get; }

        /// <summary>
        /// The contest type the editor opens the setting as.
        /// </summary>
        public ContestType Type { get; }

        public override string GetCaption()
        {
            return "Contest setting";
        }

        public override string[] GetOrderProperties()
        {
            // Column order of the report. Enabled and Type are left out, and Status stands in for
            // Enabled.
            return new[] { nameof(Name), nameof(ContestType), nameof(Status), nameof(SchedulePeriod), nameof(StartDate), nameof(FinishDate) };
        }
    }
}
