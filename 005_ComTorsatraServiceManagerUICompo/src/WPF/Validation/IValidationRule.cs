using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Validation {
    /// <summary>
    /// A check registered for a property with BaseValidateViewModel.AddValidationRules.
    /// </summary>
    public interface IValidationRule {
        /// <summary>
        /// The messages for the value; empty when it is valid.
        /// </summary>
        IEnumerable<ValidationError> Validate(object value);
    }
}
