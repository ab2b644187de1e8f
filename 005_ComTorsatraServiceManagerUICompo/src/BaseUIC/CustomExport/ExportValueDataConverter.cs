using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// Exports numbers, dates and booleans as they are, so the sheet can compute with them.
    /// </summary>
    public sealed class ExportValueDataConverter : BaseExportDataConverter
    {
        public ExportValueDataConverter(IPropertyDescriptor propertyDescriptor)
            : base(propertyDescriptor)
        {
        }

        public override IReadOnlyList<ExportData> GetData(object objValue)
        {
            return new List<ExportData> { new ExportData { Value = objValue } };
        }
    }
}
