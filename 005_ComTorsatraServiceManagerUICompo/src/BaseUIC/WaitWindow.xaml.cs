/*
 * Uses BaseWindow's parameterless constructor, so it has no view model and only loads its XAML.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public partial class WaitWindow : BaseWindow
    {
        public WaitWindow()
        {
            InitializeComponent();
        }
    }
}
