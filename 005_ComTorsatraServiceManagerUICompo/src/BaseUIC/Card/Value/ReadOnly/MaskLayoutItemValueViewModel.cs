/*
 * Read-only view models that carry display formatting for a property. The generic mask base reads
 * the inner property type, and either a display format or an edit mask, from the descriptor
 * wrapper. The non-generic subclass fixes the value type to object. The simple value base
 * underneath holds the value in a property that raises change notifications through
 * SetPropertyValue.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;
using System;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.ReadOnly
{
    public class MaskLayoutItemValueViewModel : MaskLayoutItemValueViewModel<object>
    {
        public MaskLayoutItemValueViewModel(DescWrapper propDescWrapper, PropertyDescriptorViewModel propertyDescriptorViewModel,
            BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor,
            ISessionEnvironment sessionEnvironment) : base(propDescWrapper, propertyDescriptorViewModel, reportObject, objectPropertiesDescriptor,sessionEnvironment)
        {
        }
    }
    
    public class MaskLayoutItemValueViewModel<T> : ReadOnlyLayoutItemValueViewModel<T>
    {
        protected MaskLayoutItemValueViewModel(DescWrapper propDescWrapper, PropertyDescriptorViewModel propertyDescriptorViewModel,
            BLBase context, IObjectPropertiesDescriptor objectPropertiesDescriptor,
            ISessionEnvironment sessionEnvironment) : base(propertyDescriptorViewModel, context,
            objectPropertiesDescriptor,sessionEnvironment)
        {
            PropertyType = propDescWrapper.GetInnerProperty();
            // A non-blank display format wins. The edit mask is read only when there is no display
            // format and HasEditMask is true, so at most one of the two is set.
            if (! string.IsNullOrWhiteSpace(propDescWrapper.DisplayFormat)) DisplayFormat = propDescWrapper.DisplayFormat;
            else
            {
                if (propDescWrapper.HasEditMask) EditMask = propDescWrapper.EditMask;
            }
          
        }

        public Type PropertyType { get; }
        public string DisplayFormat { get; }
        public EditMaskKeys? EditMask { get; }
    }
    
    public class ReadOnlySimpleValueLayoutItemValueViewModel<T> : LayoutItems.Value.LayoutItemValueViewModel<T>
    {
        private T value;

        public T Value
        {
            get => value;
            // The setter is private, so the value changes only through SetValue.
            private set => SetPropertyValue(ref this.value, value);
        }

        public override T GetValue()
        {
            return Value;
        }

        public override void SetValue(T value)
        {
            Value = value;
        }
    }
}
