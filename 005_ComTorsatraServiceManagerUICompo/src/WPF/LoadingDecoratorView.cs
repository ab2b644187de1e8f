using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF
{
    /// <summary>
    /// Shows a view, covered by a busy indicator while its view model loads.
    /// </summary>
    public class LoadingDecoratorView : ContentControl
    {
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register(nameof(IsLoading), typeof(bool), typeof(LoadingDecoratorView), new PropertyMetadata(false));

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        /// <summary>
        /// The view shown.
        /// </summary>
        public FrameworkElement View => Content as FrameworkElement;
    }
}
