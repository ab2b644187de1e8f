/*
 * Checks that a schedule's end date is greater than the value of another control. When the flag is
 * set, the end date is first truncated to its day and passed through ExtendsToEndDate. Disabled
 * editors always pass.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    /// <summary>
    /// Валидация конца расписания, конец должен быть больше начала расписания, для случая не установленной даты конца расписания.
    /// </summary>
    internal class ScheduleFinishValidationRule : CompareAgainstControlValidationRule
    {
        private readonly bool extendsToEndDate;

        public ScheduleFinishValidationRule(Control control, bool extendsToEndDate)
        {
            Control = control;
            this.extendsToEndDate = extendsToEndDate;
            // The operator is strict, so an end equal to the compared control's value fails with
            // the "must be greater" message.
            CompareControlOperator = CompareControlOperator.Greater;
            ErrorText = Resources.MUST_BE_GREATER_THAN_START_DATE;
        }

        public override bool Validate(Control control, object value)
        {
            if (!control.Enabled)
            {
                return true;
            }

            // Values that are not dates, such as null, skip the day adjustment and go to the base
            // comparison unchanged.
            if (!(value is DateTime))
            {
                return base.Validate(control, value);
            }

            var valueDate = (DateTime)value;
            if (extendsToEndDate)
            {
                // The adjusted date, not the raw editor value, is what the base rule compares.
                valueDate = DateUtils.TruncateToDays(valueDate).ExtendsToEndDate();
            }

            return base.Validate(control, valueDate);
        }
    }
}
