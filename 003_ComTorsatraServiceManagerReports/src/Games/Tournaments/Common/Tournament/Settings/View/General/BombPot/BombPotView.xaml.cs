/*
 * Code-behind for the bomb pot layout item; its constructor only loads the XAML through
 * InitializeComponent.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BombPot
{
    #region Usings

    using DevExpress.Xpf.LayoutControl;

    #endregion

    public partial class BombPotView : LayoutItem
    {
        #region Constructors

        public BombPotView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
