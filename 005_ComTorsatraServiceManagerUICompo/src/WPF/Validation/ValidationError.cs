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

        /// <summary>
        /// A message of the given type that a read-only screen hides.
        /// </summary>
        public ValidationError(ErrorType errorType, string error)
            : this(error, false, errorType) {
        }

        /// <summary>
        /// A message of the given type. The last flag is taken for the callers' signature; no rule
        /// of this layer reads it.
        /// </summary>
        public ValidationError(ErrorType errorType, string error, bool showReadonly, bool flag)
            : this(error, showReadonly, errorType) {
        }

        /// <summary>
        /// An error given as its content (shown as its text).
        /// </summary>
        public ValidationError(object errorContent, bool showReadonly)
            : this(errorContent?.ToString(), showReadonly) {
        }

        /// <summary>
        /// A message of the given type given as its content (shown as its text).
        /// </summary>
        public ValidationError(ErrorType errorType, object errorContent, bool showReadonly, bool flag)
            : this(errorType, errorContent?.ToString(), showReadonly, flag) {
        }

        public ValidationError(string error, bool showReadonly, ErrorType errorType) {
            Error = error;
            ShowReadonly = showReadonly;
            ErrorType = errorType;
        }

        public string Error { get; }

        /// <summary>
        /// The error as the content a WPF validation shows.
        /// </summary>
        public object ErrorContent => Error;

        public bool ShowReadonly { get; }

        public ErrorType ErrorType { get; }

        public override string ToString() {
            return Error;
        }
    }
}
