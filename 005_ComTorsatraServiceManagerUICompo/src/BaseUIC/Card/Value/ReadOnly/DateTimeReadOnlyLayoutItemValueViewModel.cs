/*
 * Read-only masked view model for date-time values that converts each incoming value to local time
 * before storing it, and blanks out placeholder values.
 */
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;
using Com.Torsatra.ServiceManager.Utils;
using System;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.ReadOnly
{
    public class DateTimeReadOnlyLayoutItemValueViewModel : MaskLayoutItemValueViewModel<DateTime?>
    {
        public DateTimeReadOnlyLayoutItemValueViewModel(DescWrapper propDescWrapper,
            PropertyDescriptorViewModel propertyDescriptorViewModel,
            BLBase reportObject,
            IObjectPropertiesDescriptor objectPropertiesDescriptor,
            ISessionEnvironment sessionEnvironment) :
            base(propDescWrapper, propertyDescriptorViewModel, reportObject, objectPropertiesDescriptor,
                sessionEnvironment)
        {
        }

        public override void SetValue(DateTime? dateTime)
        {
            // Values for which IsNullOrMinMax holds become null and show empty. Other values go
            // through TimeZoneManager.GetLocal before the base stores them.
            dateTime = dateTime.IsNullOrMinMax() ? null : TimeZoneManager.Instance.GetLocal(dateTime);
            base.SetValue(dateTime);
        }
    }
}
