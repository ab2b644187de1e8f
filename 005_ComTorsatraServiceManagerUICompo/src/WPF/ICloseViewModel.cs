namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    /// <summary>
    /// A view model that can ask its window to close and is told when the window has closed.
    /// </summary>
    public interface ICloseViewModel {
        event System.Action CloseInvoked;

        void OnClosed();
    }
}
