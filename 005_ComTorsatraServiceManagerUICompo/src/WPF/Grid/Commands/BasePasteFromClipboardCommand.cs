/*
 * Base class for grid paste commands. Execute asks the user to confirm when the bound list already
 * has rows, because the paste replaces them, and then runs the subclass's ExecuteCore. Subclasses
 * reach the grid, its items source as an IList and its view as a TableView.
 */
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.Properties;
using DevExpress.Xpf.Grid;
using System.Collections;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Commands
{
    public abstract class BasePasteFromClipboardCommand
    {
        private readonly DialogService dialogService;
        protected BasePasteFromClipboardCommand(GridControl gridControl, DialogService dialogService)
        {
            GridControl = gridControl;
            this.dialogService = dialogService;
        }
        protected abstract void ExecuteCore();
        protected GridControl GridControl { get; }
        protected IList Rows => (IList)GridControl.ItemsSource;
        protected TableView TableView => (TableView)GridControl.View;

        /// <summary>
        /// Declining the question returns without calling ExecuteCore. An empty list skips the
        /// question.
        /// </summary>
        public void Execute()
        {
            if (Rows.Count > 0)
            {
                if (!dialogService.ShowQuestionMessage(Resources.DATA_WILL_BE_REPLACED_WITH_NEW_ONES_QUESTION))
                    return;
            }
            ExecuteCore();
        }
    }
}
