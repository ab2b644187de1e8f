/*
 * Code-behind whose constructor loads the view's XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public partial class KnowledgeBaseView : TextBlock {
        public KnowledgeBaseView() {
            InitializeComponent();
        }
    }
}
