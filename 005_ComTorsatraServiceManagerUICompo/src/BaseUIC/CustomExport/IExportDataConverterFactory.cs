using System;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// Picks the converter for a column by its property type.
    /// </summary>
    public interface IExportDataConverterFactory
    {
        IExportDataConverter CreateConverter(Type propertyType, IPropertyDescriptor propertyDescriptor, MoneyExportSettings settings);
    }
}
