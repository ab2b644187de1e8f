/*
 * Read-only view model that carries a format provider for the view, alongside the inherited
 * descriptor, report object and session data.
 */
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;
using System;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.ReadOnly
{
    public class FormatProviderLayoutItemValueViewModel : ReadOnlyLayoutItemValueViewModel
    {
        /// <summary>
        /// The factory uses this for time spans, passing a TimeSpanFormatProvider.
        /// </summary>
        public FormatProviderLayoutItemValueViewModel(PropertyDescriptorViewModel propertyDescriptorViewModel,
            BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor,
            ISessionEnvironment sessionEnvironment, IFormatProvider formatProvider) :
            base(propertyDescriptorViewModel, reportObject, objectPropertiesDescriptor, sessionEnvironment)
        {
            FormatProvider = formatProvider;
        }

        /// <summary>
        /// Without an explicit provider, the session's FormatProvider is used, as the factory does
        /// for money values.
        /// </summary>
        public FormatProviderLayoutItemValueViewModel(PropertyDescriptorViewModel propertyDescriptorViewModel,
            BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor,
            ISessionEnvironment sessionEnvironment) : base(propertyDescriptorViewModel, reportObject,
            objectPropertiesDescriptor, sessionEnvironment)
        {
            FormatProvider = sessionEnvironment.FormatProvider;
        }

        /// <summary>
        /// Get-only, so it is fixed at construction.
        /// </summary>
        public IFormatProvider FormatProvider
        {
            get;
        }
    }
}
