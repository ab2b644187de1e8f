/*
 * Shows informational dialogs about cash drop contest changes, each offering a button that
 * navigates from the contest settings report to the contests list. Both public methods pass their
 * fixed text to one shared dialog routine.
 */
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Helpers;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2
{
    class CashDropInfoShower
    {
        public CashDropInfoShower(ILinksManager linksManager, ContestSettingsReport report)
        {
            this.linksManager = linksManager;
            this.report = report;
        }

        public void ShowStartDateInPast()
        {
            ShowCashDropInfo("Contest starts not from the beginning of the period.\n" +
                "Some drops may be missed.\n" +
                "To check contest's drops please use 'Contest details' form in 'Contests list' report.");
        }

        public void ShowDropNumberChanged()
        {
            ShowCashDropInfo("Number of payments has been changed.\n" +
                "New value will be applied to the next contest and not affect the active contest.\n" +
                "To redistribute drops in active contest please use 'Contest details' form in 'Contests list' report.");
        }

        void ShowCashDropInfo(string message)
        {
            string result = MessageDialog.Show(
                message,
                "Information",
                MessageBoxIcon.Information,
                true,
                new[] { "View contests list", "Close" },
                null,
                true);

            // The dialog returns the caption of the clicked button, so only an exact match with
            // the first caption navigates; Close or dismissal does nothing.
            if (result != "View contests list")
                return;

            // Passes the owning report as the link source, together with the contests link key.
            linksManager.Goto(new List<BLBase>() { report }, "CONTESTS_LINK");
        }

        readonly ILinksManager linksManager;
        readonly ContestSettingsReport report;
    }
}
