/*
 * Builds the main window in code, with a status line docked at the bottom and the explorer tab
 * control filling the remaining space. Tabs are created from FormManager's controllers and kept in
 * step with its ControllerAdded event for as long as the window is open.
 */
using System.Windows;
using System.Windows.Controls;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager
{
    /// <summary>
    /// The main window: a tab per open explorer, with its report tree and grid, and below them the
    /// server connected to, its URL and the administrator logged in.
    /// </summary>
    public class MainWindow : BaseWindow
    {
        private readonly TabControl explorers = new TabControl();

        public MainWindow(ServerConnect server)
        {
            Title = "ServiceManager - " + server.ServerName;
            Width = 1024;
            Height = 700;

            var status = new TextBlock
            {
                Text = "Server: " + server.ServerName + "    URL: " + server.Url + "    Administrator: " + server.Admin.Login,
                Margin = new Thickness(6)
            };
            DockPanel.SetDock(status, Dock.Bottom);
            var panel = new DockPanel();
            panel.Children.Add(status);
            panel.Children.Add(explorers);
            Content = panel;

            // Tabs are made first for the controllers already registered and then for each one
            // added later, so the window covers controllers created both before and after it
            // opens.
            foreach (var controller in FormManager.Instance.Controllers)
            {
                AddExplorer(controller);
            }
            FormManager.Instance.ControllerAdded += AddExplorer;
            // The handler is removed on close so that FormManager.Instance no longer holds the
            // closed window or adds tabs to it.
            Closed += (sender, e) => FormManager.Instance.ControllerAdded -= AddExplorer;
        }

        private void AddExplorer(BLControllerBase controller)
        {
            var tab = new TabItem { Header = controller.Explorer, Content = new ExplorerView(controller) };
            explorers.Items.Add(tab);
            // Each new tab is selected, so a controller added later comes to the front.
            explorers.SelectedItem = tab;
        }
    }
}
