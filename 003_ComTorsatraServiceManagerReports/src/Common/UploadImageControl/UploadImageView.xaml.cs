/*
 * Image upload control that exposes two dependency properties for binding: a toolbar tooltip text
 * and an Orientation that defaults to Vertical.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl
{
    /// <summary>
    /// Interaction logic for UploadImageView.xaml
    /// </summary>
    public partial class UploadImageView : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the tooltip is null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty ToolBarImageTooltipProperty =
            DependencyProperty.Register(
                nameof(ToolBarImageTooltip),
                typeof(string),
                typeof(UploadImageView));

        /// <summary>
        /// The Vertical default matches what ToolBarBlockWidthToOrientationConverter returns for
        /// missing or non-numeric input.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(
                nameof(Orientation),
                typeof(Orientation),
                typeof(UploadImageView),
                new PropertyMetadata(Orientation.Vertical));

        public UploadImageView()
        {
            InitializeComponent();
        }

        public string ToolBarImageTooltip
        {
            get => (string)GetValue(ToolBarImageTooltipProperty);
            set => SetValue(ToolBarImageTooltipProperty, value);
        }

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }
    }
}
