/*
 * Implements INotifyDataErrorInfo by keeping at most one ValidationErrors entry per property name.
 * Each property set through SetPropertyValue is re-validated: its stored errors are cleared, then
 * data annotations, registered IValidationRule lists and the ValidateProperty override are checked
 * in that order. The parameterless Validate walks all public instance properties, recurses into
 * nested validating view models and then sets IsValid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public abstract class BaseValidateViewModel : BaseViewModel, INotifyDataErrorInfo {
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        /// <summary>
        /// An entry exists only while that property has errors, so HasErrors and HasPropertyErrors
        /// test for the key alone.
        /// </summary>
        private readonly IDictionary<string, ValidationErrors> errorsByPropertyName = new Dictionary<string, ValidationErrors>();
        private readonly IDictionary<string, IReadOnlyList<IValidationRule>> validationRules = new Dictionary<string, IReadOnlyList<IValidationRule>>();
        private static readonly IEqualityComparer<ValidationError> validationErrorEqualityComparer = new ValidationErrorEqualityComparer();

        protected BaseValidateViewModel() {
            // The field starts false, so this assignment goes through the overridden setter,
            // raising change notification and validating the IsValid property itself.
            IsValid = true;
        }

        private void OnErrorsChanged([CallerMemberName] string propertyName = null) {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        private bool isValid;
        private bool isValidating;
        public bool IsValid {
            get => isValid;
            private set => SetPropertyValue(ref isValid, value);
        }

        /// <summary>
        /// Re-validates the property with its new value after every real change. An unchanged value
        /// returns false and leaves its errors as they are.
        /// </summary>
        protected override bool SetPropertyValue<T>(ref T currentValue, T value, [CallerMemberName] string propertyName = null) {
            if (!base.SetPropertyValue(ref currentValue, value, propertyName)) {
                return false;
            }
            Validate(propertyName, value, this);
            return true;
        }

        /// <summary>
        /// Yields the whole ValidationErrors object for the property as one element, not its
        /// individual errors. A null name or a property without errors yields nothing.
        /// </summary>
        public IEnumerable GetErrors(string propertyName) {
            if (propertyName == null) {
                yield break;
            }
            if (errorsByPropertyName.TryGetValue(propertyName, out var errors)) {
                yield return errors;
            }
        }

        private bool HasPropertyErrors(string propertyName) {
            return errorsByPropertyName.ContainsKey(propertyName);
        }

        public bool HasErrors => errorsByPropertyName.Any();

        public bool HasCriticalErrors => errorsByPropertyName.Values.Any(errors => errors.ErrorType == ErrorType.Error);

        private void AddErrors(string propertyName, IReadOnlyList<ValidationError> validationErrors) {
            // In read-only mode, a batch that contains any error with ShowReadonly false is
            // dropped whole, without raising ErrorsChanged.
            if (IsReadOnly && validationErrors.Any(error => error.ShowReadonly == false)) {
                return;
            }

            // An existing entry is kept and the new batch is discarded, so within one validation
            // the first step that reports errors decides what is stored. ErrorsChanged is still
            // raised.
            if (!errorsByPropertyName.ContainsKey(propertyName)) {
                var distinctValidationErrors = validationErrors.Distinct(validationErrorEqualityComparer).ToList();
                errorsByPropertyName.Add(propertyName, new ValidationErrors(distinctValidationErrors));
            }
            OnErrorsChanged(propertyName);
        }

        public void ClearErrors(string propertyName) {
            if (!errorsByPropertyName.ContainsKey(propertyName)) {
                return;
            }
            errorsByPropertyName.Remove(propertyName);
            OnErrorsChanged(propertyName);
        }

        public void AddValidationRules(string propertyName, params IValidationRule[] validationRules) {
            AddValidationRules(propertyName, (IReadOnlyList<IValidationRule>)validationRules);
        }

        /// <summary>
        /// A null or empty rule list throws ArgumentNullException. Dictionary.Add throws
        /// ArgumentException if rules were already registered for the same name.
        /// </summary>
        public void AddValidationRules(string propertyName, IReadOnlyList<IValidationRule> validationRules) {
            if (string.IsNullOrWhiteSpace(propertyName)) {
                throw new ArgumentNullException(nameof(propertyName));
            }

            if (validationRules == null || validationRules.Any() == false) {
                throw new ArgumentNullException(nameof(validationRules));
            }
            this.validationRules.Add(propertyName, validationRules);
        }

        private void ValidateDataAnnotations(string propertyName, object value, object context) {
            var errors = new List<ValidationResult>();
            // The view model itself is the validation context, so attributes on the named property
            // of its type are checked against the given value.
            var validationContext = new ValidationContext(context) { MemberName = propertyName };
            Validator.TryValidateProperty(value, validationContext, errors);
            if (errors.Any()) {
                var validationErrors = errors.Select(result => new ValidationError(result.ErrorMessage, false)).ToList();
                AddErrors(propertyName, validationErrors);
            }
        }

        private void ValidateRules(string propertyName, object value) {
            if (!validationRules.ContainsKey(propertyName)) {
                return;
            }
            var validationErrors = validationRules[propertyName].SelectMany(validationRule => validationRule.Validate(value)).ToList();
            if (validationErrors.Any()) {
                AddErrors(propertyName, validationErrors);
            }
        }

        private void ValidateCustomErrors(string propertyName) {
            var validationErrors = ValidateProperty(propertyName);
            if (validationErrors == null) {
                return;
            }
            var validationErrorsList = validationErrors.ToList();
            if (!validationErrorsList.Any()) {
                return;
            }

            AddErrors(propertyName, validationErrorsList);
        }

        private void Validate(string propertyName, object value, object objectContext) {
            // Clearing first removes stale errors and lets AddErrors store the first batch found
            // in this pass.
            ClearErrors(propertyName);
            ValidateDataAnnotations(propertyName, value, objectContext);
            ValidateRules(propertyName, value);
            ValidateCustomErrors(propertyName);
        }

        /// <summary>
        /// Validates one public property by reflection, using its current value. An unknown name
        /// throws TorsatraException. Returns true when no errors remain stored for it.
        /// </summary>
        public bool Validate(string propertyName) {
            if (propertyName == null) {
                throw new ArgumentNullException(nameof(propertyName));
            }
            var propertyInfo = GetType().GetProperty(propertyName);
            if (propertyInfo == null) {
                throw new TorsatraException("Cant find property: " + propertyName);
            }

            var value = propertyInfo.GetValue(this);
            Validate(propertyName, value, this);
            return !HasPropertyErrors(propertyName);
        }

        public virtual bool Validate() {
            // A model already being validated further up the chain reports its result there.
            if (isValidating) {
                return true;
            }
            isValidating = true;
            try {
                // The public instance property list includes IsValid, HasErrors and
                // HasCriticalErrors, so these are validated too.
                var properties = GetProperties(this);

                var validationSucceeded = true;
                foreach (var property in properties) {
                    var value = property.GetValue(this);
                    Validate(property.Name, value, this);
                    // Nested view models are validated as well. Their failure fails this model,
                    // even though their errors are stored on them and not here.
                    if (!ValidatePropertyValue(value)) {
                        validationSucceeded = false;
                    }
                }

                // Example: all properties and children pass but one stored entry has
                // ErrorType.Error, so IsValid becomes false. Entries of other error types alone
                // leave it true.
                IsValid = validationSucceeded && !HasCriticalErrors;
                return IsValid;
            } finally {
                isValidating = false;
            }
        }

        /// <summary>
        /// Tests a property value in this order: a validating view model, then a sequence of them,
        /// then any other view model, whose direct properties are checked. Anything else, including
        /// null, passes.
        /// </summary>
        private static bool ValidatePropertyValue(object value) {
            if (value is BaseValidateViewModel viewModel) {
                return viewModel.Validate();
            }
            // By covariance, a collection such as ObservableCollection<T> matches here when T
            // derives from BaseValidateViewModel. Null elements are skipped.
            if (value is IEnumerable<BaseValidateViewModel> viewModels) {
                return ValidateInnerViewModels(viewModels);
            }
            if (value is BaseViewModel baseViewModel) {
                return ValidateInnerViewModels(baseViewModel);
            }
            return true;
        }

        private static bool ValidateInnerViewModels(IEnumerable<BaseValidateViewModel> viewModels) {
            var validationSucceeded = true;
            foreach (var innerViewModel in viewModels) {
                if (innerViewModel != null && innerViewModel.Validate() == false) {
                    validationSucceeded = false;
                }
            }

            return validationSucceeded;
        }

        /// <summary>
        /// Goes only one level deep. Properties of the plain view model that hold validating view
        /// models are validated, while collections on it are not visited.
        /// </summary>
        private static bool ValidateInnerViewModels(BaseViewModel viewModel) {
            var viewModelProps = GetProperties(viewModel);
            var validationSucceeded = true;
            foreach (var viewModelProp in viewModelProps) {
                if (viewModelProp.GetValue(viewModel) is BaseValidateViewModel baseValidateViewModel
                    && baseValidateViewModel.Validate() == false) {
                    validationSucceeded = false;
                }
            }
            return validationSucceeded;
        }

        protected static PropertyInfo[] GetProperties(BaseViewModel viewModel) {
            return viewModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }

        protected virtual IEnumerable<ValidationError> ValidateProperty(string propertyName) { return null; }

        /// <summary>
        /// Treats two errors as equal when ErrorType, Error and ShowReadonly all match. A null on
        /// either side is never equal.
        /// </summary>
        private class ValidationErrorEqualityComparer : IEqualityComparer<ValidationError> {
            public bool Equals(ValidationError error1, ValidationError error2) {
                if (error1 == null || error2 == null) {
                    return false;
                }

                return error1.ErrorType == error2.ErrorType && error1.Error.Equals(error2.Error) && error1.ShowReadonly == error2.ShowReadonly;
            }

            public int GetHashCode(ValidationError error) {
                return error.GetHashCode();
            }
        }
    }
}
