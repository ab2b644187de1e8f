/*
 * Row view model for one LinkedRange in an editable grid. It implements IEditableObject so an edit
 * can be undone: BeginEdit saves a clone of the range and CancelEdit restores it. Range changes go
 * through helper methods that replace the range with a new one built from the current one.
 * Validation of Range is delegated to whoever handles RangeValidated; the owning list view model
 * subscribes, since the rules depend on neighbouring rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges
{
    public class LinkedRangeItemViewModel : BaseValidateViewModel, System.ComponentModel.IEditableObject
    {
        #region Events

        /// <summary>
        /// Returns the error for this item or null; with several handlers, only the last one's
        /// result is used.
        /// </summary>
        public event Func<LinkedRangeItemViewModel, ValidationError> RangeValidated;

        #endregion

        #region Instance Fields

        private LinkedRange range;

        private LinkedRange backup;

        private bool isEditing;

        #endregion

        #region Properties

        public LinkedRange Range
        {
            get
            {
                return this.range;
            }
            set
            {
                this.SetPropertyValue(ref this.range, value);
            }
        }

        #endregion

        #region IEditableObject

        public void BeginEdit()
        {
            // A repeated BeginEdit keeps the first backup, so Esc returns to the value from before
            // the whole edit.
            if (this.isEditing)
            {
                return;
            }

            // clone and store the item in case user changes her mind
            if (this.Range != null)
            {
                this.backup = this.Range.Clone();
            }

            // note the editing state
            this.isEditing = true;
        }

        public void EndEdit()
        {
            this.isEditing = false;
        }

        public void CancelEdit()
        {
            // restore the original item from backup copy
            if (this.backup != null)
            {
                // Restores a clone, so the backup itself is not shared with the live range.
                this.Range = this.backup.Clone();
            }

            // note - we are no longer editing the item
            this.isEditing = false;
        }

        #endregion

        #region New Methods

        public void UpdateRangeTo(decimal? to)
        {
            // Each of these Create-based helpers leaves a null Range as null.
            this.Range = this.Range?.CreateToRange(to);
        }

        public void UpdateRangeFrom(decimal from)
        {
            this.Range = this.Range?.CreateFromRange(from);
        }

        public void ShiftRange(decimal shift)
        {
            this.Range = this.Range?.CreateShiftedRange(shift);
        }

        public void SetSingleRange()
        {
            this.Range = this.Range?.CreateSingleRange();
        }

        public void UpdateRange(decimal from, decimal? to)
        {
            // Unlike the other helpers, this one builds a range even when Range was null.
            this.Range = new LinkedRange(from, to);
        }

        #endregion

        #region Validate

        #region Overrides of BaseValidateViewModel

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(this.Range))
            {
                // Only Range is validated; any other property name yields no errors.
                var error = this.RangeValidated?.Invoke(this);
                if (error != null)
                {
                    yield return error;
                }
            }
        }

        #endregion

        public bool ValidateRange()
        {
            return this.Validate(nameof(this.Range));
        }

        public IReadOnlyList<ValidationError> GetRangeErrors()
        {
            // Keeps only entries whose ErrorType is Error and flattens their messages into one
            // array.
            return this.GetErrors(nameof(this.Range))
                .Cast<ValidationErrors>()
                .Where(errors => errors.ErrorType == ErrorType.Error)
                .SelectMany(errors => errors.Errors)
                .ToArray();
        }

        #endregion
    }
}
