// Stand-in for DevExpress WPF layout controls (DevExpress.Xpf.LayoutControl): only the members this program calls.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.LayoutControl
{
    /// <summary>
    /// How the labels of a group's items are aligned.
    /// </summary>
    public enum LayoutItemLabelsAlignment
    {
        /// <summary>Aligned with the labels of the whole layout.</summary>
        Default,
        /// <summary>Aligned only within the group.</summary>
        Local
    }

    /// <summary>
    /// A group of layout items, stacked one below the other, under its Header if it has one.
    /// </summary>
    public class LayoutGroup : StackPanel
    {
        /// <summary>
        /// The header shown above the group's items.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(LayoutGroup), new PropertyMetadata(null, OnHeaderChanged));

        private ContentPresenter headerPresenter;

        /// <summary>
        /// How the labels of the group's items are aligned.
        /// </summary>
        public LayoutItemLabelsAlignment ItemLabelsAlignment { get; set; }

        /// <summary>
        /// The header shown above the group's items.
        /// </summary>
        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        /// <summary>
        /// The header is shown by a presenter kept as the group's first child.
        /// </summary>
        private static void OnHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var group = (LayoutGroup)d;
            if (group.headerPresenter == null)
            {
                group.headerPresenter = new ContentPresenter();
                group.Children.Insert(0, group.headerPresenter);
            }

            group.headerPresenter.Content = e.NewValue;
        }
    }

    /// <summary>
    /// The root of a layout of groups and items.
    /// </summary>
    public class LayoutControl : LayoutGroup
    {
    }

    /// <summary>
    /// A layout whose items flow in rows.
    /// </summary>
    public class FlowLayoutControl : WrapPanel
    {
    }

    /// <summary>
    /// A labelled element of a layout: its Label on the left, its Content on the right.
    /// </summary>
    public class LayoutItem : ContentControl
    {
        /// <summary>
        /// The label shown beside the content.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(object), typeof(LayoutItem));

        /// <summary>
        /// The space between the label and the content.
        /// </summary>
        public static readonly DependencyProperty ElementSpaceProperty =
            DependencyProperty.Register(nameof(ElementSpace), typeof(double), typeof(LayoutItem), new PropertyMetadata(6d));

        /// <summary>
        /// Lays out the label and the content side by side.
        /// </summary>
        public LayoutItem()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var label = new FrameworkElementFactory(typeof(ContentPresenter));
            label.SetValue(DockPanel.DockProperty, Dock.Left);
            label.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            label.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding(nameof(Label)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            label.SetBinding(MarginProperty, new System.Windows.Data.Binding(nameof(ElementSpace))
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent,
                Converter = new RightMarginConverter()
            });
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            panel.AppendChild(label);
            panel.AppendChild(content);
            Template = new ControlTemplate(typeof(LayoutItem)) { VisualTree = panel };
        }

        /// <summary>
        /// The label shown beside the content.
        /// </summary>
        public object Label
        {
            get => GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        /// <summary>
        /// The space between the label and the content.
        /// </summary>
        public double ElementSpace
        {
            get => (double)GetValue(ElementSpaceProperty);
            set => SetValue(ElementSpaceProperty, value);
        }

        private sealed class RightMarginConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return new Thickness(0, 0, (double)value, 0);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return ((Thickness)value).Right;
            }
        }
    }
}
