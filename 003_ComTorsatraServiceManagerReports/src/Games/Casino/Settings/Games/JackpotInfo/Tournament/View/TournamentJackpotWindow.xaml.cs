/*
 * WPF window for a tournament jackpot view model; the model is handed to BaseWindow's constructor
 * before the XAML markup is loaded.
 */
using System.Windows;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;

/// <summary>
/// Interaction logic for TournamentJackpotWindow.xaml
/// </summary>
public partial class TournamentJackpotWindow : BaseWindow
{
    public TournamentJackpotWindow(TournamentJackpotViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }
}
