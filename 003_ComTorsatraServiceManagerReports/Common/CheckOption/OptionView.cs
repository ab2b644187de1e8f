using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Common.CheckOption
{
    /// <summary>
    /// Shows an option: its check box (the content) and, under it, the option's own fields.
    /// </summary>
    public class OptionView : ContentControl
    {
        public static readonly DependencyProperty OptionContentProperty =
            DependencyProperty.Register(nameof(OptionContent), typeof(FrameworkElement), typeof(OptionView), new PropertyMetadata(null));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(OptionView), new PropertyMetadata(false));

        /// <summary>
        /// The option's own fields.
        /// </summary>
        public FrameworkElement OptionContent
        {
            get => (FrameworkElement)GetValue(OptionContentProperty);
            set => SetValue(OptionContentProperty, value);
        }

        /// <summary>
        /// A read-only option cannot be checked or unchecked.
        /// </summary>
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }
    }
}
