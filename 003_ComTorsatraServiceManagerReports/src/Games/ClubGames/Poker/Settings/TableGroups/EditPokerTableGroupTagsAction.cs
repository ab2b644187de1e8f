/*
 * Multi-selection action that opens the tag editor for the selected poker table groups, using tag
 * data from the selection's server. The window is shown before the view model is initialised with
 * the reports, so the tags fill in after the window opens.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags.View;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    internal class EditPokerTableGroupTagsAction : MultiSelectionReportAction
    {
        public override string GetCaption()
        {
            return "Edit tags";
        }

        protected override string Permission
        {
            get { return "Edit tags for poker table group"; }
        }

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            // Every selected object must be a PokerBoostPoolsReport, or Cast throws; ToArray takes
            // a snapshot of the selection.
            IReadOnlyList<PokerBoostPoolsReport> reports = selectedObjects.Cast<PokerBoostPoolsReport>().ToArray();

            var viewModel = new EditTableSettingsTagsViewModel(new UsedTagsRepository(server), new SessionContext(server));
            var win = new EditTagsWindow(viewModel);

            win.Show();
            viewModel.Init(reports);
        }
    }
}
