/*
 * Code-behind for the restrictions view; it only initializes its XAML.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Restrictions;

public partial class RestrictionsView : UserControl
{
    public RestrictionsView()
    {
        InitializeComponent();
    }
}
