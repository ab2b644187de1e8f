/*
 * Code-behind for the min/max linked ranges control; it adds a GridControl dependency property so
 * XAML can bind or hand a grid instance to the control.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinMax
{
    public partial class MinMaxLinkedRangesView : UserControl
    {
        #region Static Fields

        /// <summary>
        /// Registered without metadata, so the default is null.
        /// </summary>
        public static readonly DependencyProperty GridControlProperty = DependencyProperty.Register(
            nameof(GridControl),
            typeof(GridControl),
            typeof(MinMaxLinkedRangesView));

        #endregion

        #region Constructors

        public MinMaxLinkedRangesView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public GridControl GridControl
        {
            get { return (GridControl)GetValue(GridControlProperty); }
            set { SetValue(GridControlProperty, value); }
        }

        #endregion
    }
}
