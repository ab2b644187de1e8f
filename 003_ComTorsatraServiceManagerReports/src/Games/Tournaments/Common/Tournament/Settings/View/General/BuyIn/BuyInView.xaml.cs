/*
 * Code-behind for the buy-in settings control; its constructor only loads the XAML.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn
{
    #region Usings

    using System.Windows.Controls;

    #endregion

    public partial class BuyInView : UserControl
    {
        public BuyInView()
        {
            this.InitializeComponent();
        }
    }
}
