/*
 * WPF layout group for the general jackpot settings; its code only loads the XAML markup that
 * defines the group.
 */
using System.Windows;
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Xpf.LayoutControl;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.View;

/// <summary>
/// Interaction logic for GeneralSettingsView.xaml
/// </summary>
public partial class GeneralSettingsView : LayoutGroup
{
    public GeneralSettingsView()
    {
        InitializeComponent();
    }
}
