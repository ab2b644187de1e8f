/*
 * Code-behind for the payout structures grid. When the items view loads, it finds the grid control
 * and builds an export command for it. The paste command is built fresh on each paste and depends
 * on the structure type selected in the view model. Export stays unavailable until the load
 * handler has run.
 */
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Commands;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.View
{
    /// <summary>
    /// Interaction logic for PayoutStructuresView.xaml
    /// </summary>
    public partial class PayoutStructuresView : UserControl
    {
        private GridControl gridControl;
        private ExportToXlsCommand exportToXlsCommand;

        public PayoutStructuresView()
        {
            InitializeComponent();
        }

        private PayoutStructuresViewModel PayoutStructuresViewModel => (PayoutStructuresViewModel)DataContext;

        private void OnItemsViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The grid is searched for inside the element that raised Loaded, so paste and export
            // only work on a grid from that point on.
            gridControl = ((System.Windows.FrameworkElement)sender).FindElementByType<GridControl>();
            exportToXlsCommand = new ExportToXlsCommand(gridControl);
        }

        private void OnPasteFromClipboardCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var command = CreatePasterFormClipboardCommand();
            command.Execute();
        }

        private BasePasteFromClipboardCommand CreatePasterFormClipboardCommand()
        {
            // CashByPlace gets the float-specific paste command. Every other type, and no
            // selection at all, uses the generic paste command.
            var type = PayoutStructuresViewModel.SelectedPayoutStructureType;
            if (type == PayoutStructureType.CashByPlace)
            {
                return new FloatPayoutStructurePasteFormClipboardCommand(gridControl, new DialogService());
            }

            return new PasteFromClipboardCommand(gridControl, new DialogService());
        }

        private void OnExportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            exportToXlsCommand.Execute();
        }

        private void OnExportCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Before the items view has loaded, CanExecute keeps its default of false, so the
            // export command stays disabled.
            if (exportToXlsCommand is not null)
            {
                e.CanExecute = exportToXlsCommand.CanExecute();
            }
        }
	}
}
