/*
 * Code-behind for the buy-in view, a user control that only loads its XAML layout when
 * constructed.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.BuyIn
{
    /// <summary>
    ///     Interaction logic for BuyInView.xaml
    /// </summary>
    public partial class BuyInView : UserControl
    {
        public BuyInView()
        {
            InitializeComponent();
        }
    }
}
