/*
 * Code-behind for the grid of rake rows. Once the control has loaded, it creates
 * paste-from-clipboard and export-to-spreadsheet commands over the grid, and the routed command
 * handlers forward to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Grid;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Commands;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.View
{
    public partial class RakeStructureItemsView : UserControl
    {
        private ExportToXlsCommand exportToXlsCommand;
        private PasteFromClipboardCommand pasteFromClipboardCommand;

        public RakeStructureItemsView()
        {
            InitializeComponent();

            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handlers below use these fields, so they rely on Loaded having run first.
            pasteFromClipboardCommand = new PasteFromClipboardCommand(gridControl, new DialogService());
            exportToXlsCommand = new ExportToXlsCommand(gridControl);
        }

        private void OnPasteFromClipboardCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            pasteFromClipboardCommand.Execute();
        }

        private void OnExportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            exportToXlsCommand.Execute();
        }

        private void OnExportCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Export is offered only when the export command reports that it can run.
            e.CanExecute = exportToXlsCommand.CanExecute();
        }
    }
}
