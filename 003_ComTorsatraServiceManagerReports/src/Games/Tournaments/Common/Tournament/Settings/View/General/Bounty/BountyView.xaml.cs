/*
 * Code-behind for the bounty settings control; its constructor only loads the XAML.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty
{
    #region Usings

    using System.Windows.Controls;

    #endregion

    public partial class BountyView : UserControl
    {
        public BountyView()
        {
            this.InitializeComponent();
        }
    }
}
