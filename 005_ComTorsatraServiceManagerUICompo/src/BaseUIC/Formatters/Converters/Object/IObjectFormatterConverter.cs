using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Object
{
    /// <summary>
    /// A converter that formats a whole report object for a grid row.
    /// </summary>
    public interface IObjectFormatterConverter
    {
        object Convert(BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor);
    }
}
