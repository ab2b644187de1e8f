/*
 * Code-behind for the bomb pot layout item; the constructor only loads the XAML-defined content.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.BombPot
{
    public partial class BombPotView : LayoutItem
    {
        public BombPotView()
        {
            InitializeComponent();
        }
    }
}
