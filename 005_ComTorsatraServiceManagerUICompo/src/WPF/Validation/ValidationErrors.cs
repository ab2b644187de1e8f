using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Validation {
    /// <summary>
    /// The messages of one property. The batch counts as an error when any message is an error.
    /// </summary>
    public class ValidationErrors {
        public ValidationErrors(IReadOnlyList<ValidationError> errors) {
            Errors = errors;
            ErrorType = errors.Any(error => error.ErrorType == ErrorType.Error) ? ErrorType.Error : ErrorType.Warning;
        }

        public IReadOnlyList<ValidationError> Errors { get; }

        public ErrorType ErrorType { get; }

        /// <summary>
        /// One message per line, as a binding shows it.
        /// </summary>
        public override string ToString() {
            return string.Join("\n", Errors.Select(error => error.Error));
        }
    }
}
