/*
 * Code-behind for the cap layout item; the constructor only loads the XAML-defined content.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Cap
{
    public partial class CapAdditionalView : LayoutItem
    {
        public CapAdditionalView()
        {
            InitializeComponent();
        }
    }
}
