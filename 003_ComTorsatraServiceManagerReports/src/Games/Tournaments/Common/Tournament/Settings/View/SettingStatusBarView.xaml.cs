/*
 * Code-behind for the setting status-bar layout group.
 */
using DevExpress.Xpf.LayoutControl;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View
{
    public partial class SettingStatusBarView : LayoutGroup
    {
        public SettingStatusBarView()
        {
            InitializeComponent();
        }
    }
}
