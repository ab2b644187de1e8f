using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    /// <summary>
    /// Валидация с сравнением с минимальной датой начала турнира, чтобы не было расписаний в которых дата окончания меньше,
    /// чем дата начала первого турнира по которому считается расписание.
    /// </summary>
    internal class FirstStartDateValidationRule : ValidationRule
    {
        private readonly IFirstStartDateContainer container;
        private readonly bool extendsToEndDate;

        public FirstStartDateValidationRule(IFirstStartDateContainer container, bool extendsToEndDate)
        {
            this.container = container;
            this.extendsToEndDate = extendsToEndDate;
            ErrorText = Resources.NO_NEW_TOURNAMENTS_WITH_END_DATE;
        }

        public override bool Validate(Control control, object value)
        {
            if (!control.Enabled)
            {
                return true;
            }

            // A null or non-date editor value is not compared with the first start date.
            if (!(value is DateTime))
            {
                return true;
            }

            var valueDate = (DateTime)value;
            if (extendsToEndDate)
            {
                // For date-only editors the value is moved to the end of its day, so an end date
                // on the same day as the first start still passes.
                valueDate = DateUtils.TruncateToDays(valueDate).ExtendsToEndDate();
            }

            return valueDate >= container.FirstStartDate;
        }
    }

    /// <summary>
    /// Валидация с сравнением с минимальной датой начала турнира с учетом офсета таймзоны бэк энда, 
    /// которая используется для обработки таймпикеров со значением до перевода в таймзону бэк энда.
    /// </summary>
    internal class FirstStartDateWithOffsetValidationRule : ValidationRule
    {
        private readonly IFirstStartDateContainer container;
        private readonly bool extendsToEndDate;

        public FirstStartDateWithOffsetValidationRule(IFirstStartDateContainer container, bool extendsToEndDate)
        {
            this.container = container;
            this.extendsToEndDate = extendsToEndDate;
            ErrorText = Resources.NO_NEW_TOURNAMENTS_WITH_END_DATE;
        }

        public override bool Validate(Control control, object value)
        {
            if (!control.Enabled)
            {
                return true;
            }

            // The editor value has not yet been moved into the back-end time zone, so the first
            // start date is shifted by the back-end offset before comparing.
            if (!(value is DateTime))
            {
                return true;
            }

            var valueDate = (DateTime)value;
            if (extendsToEndDate)
            {
                valueDate = DateUtils.TruncateToDays(valueDate).ExtendsToEndDate();
            }

            // Example: with an offset of +3 hours, a first start at 10:00 requires an entered
            // value of at least 13:00.
            return valueDate >= container.FirstStartDate.AddHours(TimeZoneManager.Instance.Offset.TotalHours);
        }
    }
}
