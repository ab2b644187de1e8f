/*
 * Code-behind for the single-object list view. It exposes an ItemTemplate property for the item
 * layout, and it suppresses the context menu when the right click lands on empty space in the
 * FlowLayoutControl.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.SingleObject
{
    public partial class SingleObjectsListReportView
    {
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register(
                                        nameof(ItemTemplate),
                                        typeof(DataTemplate),
                                        typeof(SingleObjectsListReportView));

        public SingleObjectsListReportView()
        {
            InitializeComponent();
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate) GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        private void OnPopupMenuOpening(object sender, CancelEventArgs e)
        {
            var target = FlowLayoutControl.InputHitTest(Mouse.GetPosition(FlowLayoutControl));
            // The menu is cancelled only when the hit test returns the FlowLayoutControl itself,
            // meaning the pointer is not over any child item.
            e.Cancel = ReferenceEquals(target, FlowLayoutControl);
        }

        private void OnFlowLayoutControlMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A mouse down gives focus to the FlowLayoutControl.
            FlowLayoutControl.Focus();
        }
    }
}
