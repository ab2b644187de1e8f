using System.Windows;
using System.Windows.Controls;

using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager
{
    /// <summary>
    /// The main window: the server connected to, its URL and the administrator logged in.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow(ServerConnect server)
        {
            Title = "ServiceManager - " + server.ServerName;
            Width = 640;
            Height = 400;

            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = "Server: " + server.ServerName });
            panel.Children.Add(new TextBlock { Text = "URL: " + server.Url });
            panel.Children.Add(new TextBlock { Text = "Administrator: " + server.Admin.Login });
            Content = panel;
        }
    }
}
