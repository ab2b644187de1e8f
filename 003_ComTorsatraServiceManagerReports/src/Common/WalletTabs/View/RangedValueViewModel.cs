/*
 * Edits one ranged value in a list of linked ranges; the base item view model holds the range and
 * this class holds the value. Each real value change is sent through the messenger it was given,
 * so the owning list can react. GetRangedValue turns the current edit back into a RangedValue and
 * throws when the range or value is invalid. Validation adds the specification's error to the base
 * range errors.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View
{
    public class RangedValueViewModel : LinkedRangeItemViewModel
    {
        private readonly RangedValue rangedValue;
        private readonly IMessenger messenger;
        private decimal value;

        public RangedValueViewModel(RangedValue rangedValue, IMessenger messenger)
        {
            this.rangedValue = rangedValue;
            this.messenger = messenger;
            Range = rangedValue.Range;
            // Assigning Value here already sends a message, so any handler registered on the
            // messenger runs during construction.
            Value = rangedValue.Value;
        }

        public decimal Value
        {
            get => value;
            set
            {
                if (SetPropertyValue(ref this.value, value))
                    messenger.Send(this);
            }
        }

        public RangedValue GetRangedValue()
        {
            // Rebuilding keeps the original specification and checks the edit through the
            // RangedValue constructor.
            return rangedValue.WithRange(Range).WithValue(Value);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            IEnumerable<ValidationError> errors = base.ValidateProperty(propertyName);
            foreach (ValidationError error in errors)
            {
                yield return error;
            }

            if (propertyName == nameof(Value))
            {
                // The rule comes from the wrapped RangedValue, so each row validates against the
                // specification it was created with.
                IValueSpecification valueSpecification = rangedValue.ValueSpecification;
                if (!valueSpecification.IsValid(Value))
                    yield return new ValidationError(valueSpecification.ErrorText);
            }
        }
    }
}
