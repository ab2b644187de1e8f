/*
 * Code-behind for the password editing control; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password
{
    /// <summary>
    /// Interaction logic for PasswordEditView.xaml.
    /// </summary>
    public partial class PasswordEditView : UserControl
    {
        public PasswordEditView()
        {
            InitializeComponent();
        }
    }
}
