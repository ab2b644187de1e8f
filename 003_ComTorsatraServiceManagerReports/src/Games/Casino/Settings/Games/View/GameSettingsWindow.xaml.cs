/*
 * A window for a game settings view model. Its constructor hands the view model to the base window
 * and then loads the XAML content.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    /// <summary>
    /// Interaction logic for GameSettingsWindow.xaml
    /// </summary>
    public partial class GameSettingsWindow : BaseWindow
    {
        internal GameSettingsWindow(GameSettingsViewModel settingsViewModel) : base(settingsViewModel)
        {
            InitializeComponent();
        }
    }
}
