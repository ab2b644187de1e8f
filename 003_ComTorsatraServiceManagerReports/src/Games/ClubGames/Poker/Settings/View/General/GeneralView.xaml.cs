/*
 * Code-behind for the general settings view; it only initializes its XAML.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.General;

public partial class GeneralView : UserControl
{
    public GeneralView()
    {
        InitializeComponent();
    }
}
