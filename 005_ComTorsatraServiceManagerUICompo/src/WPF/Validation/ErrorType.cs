namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Validation {
    /// <summary>
    /// How serious a validation message is: only errors block saving.
    /// </summary>
    public enum ErrorType {
        Error,
        Warning,
        Info
    }
}
