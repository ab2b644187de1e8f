/*
 * Three report actions for contest settings: one creates a setting from the tree, and two edit or
 * clone the single row selected in the report. Each builds a ContestSettingActionLogic from a
 * server and the shared ReportLinksManager instance, then calls Create, Edit or Clone on it.
 * Create takes the tree's server, while Edit and Clone take the selected row's server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// Creates a contest setting (tree action of the contest settings report).
    /// </summary>
    internal class CreateContestSettingAction : ServerTreeAction
    {
        /// <summary>
        /// The permission is the same resource string as the caption, so renaming one resource
        /// changes both.
        /// </summary>
        protected override string Permission => Resources.CREATE_CONTEST_SETTING;

        public override string GetCaption()
        {
            return Resources.CREATE_CONTEST_SETTING;
        }

        protected override void Execute(IServer server)
        {
            new ContestSettingActionLogic(server, ReportLinksManager.Instance).Create();
        }
    }

    /// <summary>
    /// Edits the chosen contest setting (the report's default row action).
    /// </summary>
    internal class EditContestSettingAction : SingleSelectionAction
    {
        protected override string Permission => Resources.EDIT_CONTEST_SETTING;

        public override string GetCaption()
        {
            return Resources.EDIT_CONTEST_SETTING;
        }

        protected override bool CheckState(BLBase selectedObject)
        {
            // The action is offered only when the selection is a contest setting row. Execute
            // below casts without a check and relies on this.
            return selectedObject is ContestSettingsReport;
        }

        protected override void Execute(BLBase selectedObject)
        {
            var row = (ContestSettingsReport)selectedObject;
            // A row without a schedule has a null SchedulePeriod, so the editor then opens it as
            // OnlyOnce. Type is the enum resolved from the row's contest type GUID.
            new ContestSettingActionLogic(row.Server, ReportLinksManager.Instance).Edit(row.Guid, row.Type, row.SchedulePeriod ?? ContestSchedulePeriod.OnlyOnce);
        }
    }

    /// <summary>
    /// Opens a copy of the chosen contest setting, saved as a new setting.
    /// </summary>
    internal class CloneContestSettingAction : SingleSelectionAction
    {
        protected override string Permission => Resources.CLONE_CONTEST_SETTING;

        public override string GetCaption()
        {
            return Resources.CLONE_CONTEST_SETTING;
        }

        protected override bool CheckState(BLBase selectedObject)
        {
            // Same guard as the edit action, and the cast in Execute relies on it.
            return selectedObject is ContestSettingsReport;
        }

        protected override void Execute(BLBase selectedObject)
        {
            var row = (ContestSettingsReport)selectedObject;
            // Only the row's Guid is passed, so the clone is built from that identifier rather
            // than from the values shown in the row.
            new ContestSettingActionLogic(row.Server, ReportLinksManager.Instance).Clone(row.Guid);
        }
    }
}
