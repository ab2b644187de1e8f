/*
 * Base read-only value view model that keeps the descriptor view model, report object and object
 * properties descriptor for the view, and copies the session's copy-and-export permission at
 * construction.
 */
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.ReadOnly
{
    public class ReadOnlyLayoutItemValueViewModel : ReadOnlyLayoutItemValueViewModel<object>
    {
        public ReadOnlyLayoutItemValueViewModel(PropertyDescriptorViewModel propertyDescriptorViewModel,
            BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor,
            ISessionEnvironment sessionEnvironment) :
            base(propertyDescriptorViewModel, reportObject, objectPropertiesDescriptor, sessionEnvironment)
        {
        }
    }

    public class ReadOnlyLayoutItemValueViewModel<T> : ReadOnlySimpleValueLayoutItemValueViewModel<T>
    {
        /// <summary>
        /// sessionEnvironment is dereferenced here and must not be null. The other arguments are
        /// stored as given, nulls included.
        /// </summary>
        protected ReadOnlyLayoutItemValueViewModel(PropertyDescriptorViewModel propertyDescriptorViewModel,
            BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor,
            ISessionEnvironment sessionEnvironment)
        {
            PropertyDescriptorViewModel = propertyDescriptorViewModel;
            ReportObject = reportObject;
            ObjectPropertiesDescriptor = objectPropertiesDescriptor;
            // Copied once, so a later change in the session does not reach this view model.
            EnableCopyAndExportData = sessionEnvironment.EnableCopyAndExportData;
        }
        
        public PropertyDescriptorViewModel PropertyDescriptorViewModel { get; }
        public IObjectPropertiesDescriptor ObjectPropertiesDescriptor { get; }
        public BLBase ReportObject { get; }
        public bool EnableCopyAndExportData { get; }
    }
}
