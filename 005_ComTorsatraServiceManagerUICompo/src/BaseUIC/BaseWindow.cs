/*
 * Base DevExpress WPF window that centres itself, hides its icon, caps its height at the system
 * track limit and applies the configured font once initialized. Built with a view model, it sets
 * that model as DataContext on Loaded and then runs its synchronous load followed by its
 * asynchronous load. If the model can request closing, the window closes on that request. After
 * closing it detaches from the model and notifies it.
 */
using System;
using System.Windows;
using Com.Torsatra.ServiceManager.Config.Settings;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Xpf.Core;
using Application = System.Windows.Application;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public class BaseWindow : DXWindow
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and then none of the load or
        /// close wiring is attached.
        /// </summary>
        private readonly BaseViewModel settingsViewModel;

        protected BaseWindow()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ShowIcon = false;
            MaxHeight = SystemParameters.MaximumWindowTrackHeight;

            Initialized += OnInitialized;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the centring, height cap and font hook
        /// are in place before the model wiring.
        /// </summary>
        protected BaseWindow(BaseViewModel settingsViewModel)
            : this()
        {
            this.settingsViewModel = settingsViewModel;

            Loaded += OnLoaded;

            var closeViewModel = settingsViewModel as ICloseViewModel;
            if (closeViewModel != null)
            {
                // The model gets a reference to this window through the handler. OnClosed removes
                // it again.
                closeViewModel.CloseInvoked += CloseAsync;
                Closed += OnClosed;
            }
        }

        private void OnClosed(object sender, EventArgs e)
        {
            var closeViewModel = settingsViewModel as ICloseViewModel;
            if (closeViewModel != null)
            {
                closeViewModel.CloseInvoked -= CloseAsync;
                // Unsubscribing before OnClosed means a close request raised from there no longer
                // reaches this window.
                closeViewModel.OnClosed();
            }
        }

        private void OnInitialized(object sender, EventArgs eventArgs)
        {
            SetFont();
        }

        private void SetFont()
        {
            var settings = ClientSettingsConfig.Instance;
            // Builds a WPF fallback list; a configured "Segoe UI" gives "Segoe UI, " followed by
            // the default font, so WPF falls back when the first family is unavailable.
            var fontNames = string.Join(", ", settings.Font, AppConstants.DEFAULT_FONT);

            FontFamily = new System.Windows.Media.FontFamily(fontNames);
            FontSize = 11.45;
            FontWeight = FontWeights.Thin; // толщина шрифта
            SnapsToDevicePixels = true;
        }

        private void CloseAsync()
        {
            // Dispatcher.Invoke lets the model raise CloseInvoked from any thread. Close then runs
            // on the window's thread while the caller waits.
            Dispatcher.Invoke(Close);
        }

        /// <summary>
        /// This is async void because it is an event handler. A failure in the asynchronous load is
        /// reported through ProcessError, while a failure in the synchronous Load propagates out of
        /// the handler.
        /// </summary>
        private async void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // DataContext is set before loading so bindings already see the model while it fills.
            DataContext = settingsViewModel;

            var loadViewModel = settingsViewModel as ILoadViewModel;
            if (loadViewModel != null)
            {
                loadViewModel.Load();
            }

            var asyncLoadViewModel = settingsViewModel as IAsyncLoadViewModel;
            if (asyncLoadViewModel != null)
            {
                try
                {
                    await asyncLoadViewModel.Load();
                }
                catch (Exception e)
                {
                    MessageHelper.ProcessError(e);
                }
            }
        }
    }
}
