/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    public partial class CasinoParametersView : UserControl
    {
        public CasinoParametersView()
        {
            InitializeComponent();
        }
    }
}
