/*
 * Code-behind for the view. Beyond InitializeComponent, it only adds a GridControl dependency
 * property so markup can hand a grid instance to the view.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinInfinity
{
    /// <summary>
    /// Interaction logic for MinInfinityLinkedRangesView.xaml
    /// </summary>
    public partial class MinInfinityLinkedRangesView
    {
        public MinInfinityLinkedRangesView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The property is registered without metadata, so it defaults to null and has no change
        /// callback.
        /// </summary>
        public static readonly DependencyProperty GridControlProperty = DependencyProperty.Register("GridControl", typeof(GridControl), typeof(MinInfinityLinkedRangesView));
        public GridControl GridControl
        {
            get { return (GridControl)GetValue(GridControlProperty); }
            set { SetValue(GridControlProperty, value); }
        }
    }
}
