/*
 * Code-behind for the prize settings view; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Prize
{
    /// <summary>
    /// Interaction logic for PrizeView.xaml.
    /// </summary>
    public partial class PrizeView : UserControl
    {
        public PrizeView()
        {
            InitializeComponent();
        }
    }
}
