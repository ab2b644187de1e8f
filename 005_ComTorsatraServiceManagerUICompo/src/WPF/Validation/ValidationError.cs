namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Validation {
    /// <summary>
    /// One validation message. ShowReadonly keeps it visible when the screen is read-only.
    /// </summary>
    public class ValidationError {
        /// <summary>
        /// An error that a read-only screen hides.
        /// </summary>
        public ValidationError(string error)
            : this(error, false) {
        }

        public ValidationError(string error, bool showReadonly)
            : this(error, showReadonly, ErrorType.Error) {
        }

        public ValidationError(string error, bool showReadonly, ErrorType errorType) {
            Error = error;
            ShowReadonly = showReadonly;
            ErrorType = errorType;
        }

        public string Error { get; }

        public bool ShowReadonly { get; }

        public ErrorType ErrorType { get; }

        public override string ToString() {
            return Error;
        }
    }
}
