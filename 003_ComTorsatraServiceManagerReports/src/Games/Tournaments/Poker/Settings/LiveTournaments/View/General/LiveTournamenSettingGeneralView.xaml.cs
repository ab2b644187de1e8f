/*
 * Code-behind for the general live tournament settings view, a user control that only loads its
 * XAML layout on construction.
 */
using System.Windows.Controls;
using DevExpress.Xpf.LayoutControl;

// ReSharper disable InconsistentNaming

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.General
{
    public partial class LiveTournamenSettingGeneralView : UserControl
    {
        public LiveTournamenSettingGeneralView()
        {
            InitializeComponent();
        }
    }
}
