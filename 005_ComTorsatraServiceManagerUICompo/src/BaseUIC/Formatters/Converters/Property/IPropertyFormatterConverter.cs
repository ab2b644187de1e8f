using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property
{
    /// <summary>
    /// A converter that formats one property of a report object for a grid cell.
    /// </summary>
    public interface IPropertyFormatterConverter
    {
        object Convert(BLBase reportObject, PropertyDescriptorViewModel propertyDescriptorViewModel);
    }
}
