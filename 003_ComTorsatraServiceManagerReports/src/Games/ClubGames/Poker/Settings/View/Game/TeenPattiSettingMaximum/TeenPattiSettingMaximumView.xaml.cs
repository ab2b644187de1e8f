/*
 * Code-behind for the Teen Patti maximums view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game.TeenPattiSettingMaximum;

public partial class TeenPattiSettingMaximumView : UserControl
{
    public TeenPattiSettingMaximumView()
    {
        InitializeComponent();
    }
}
