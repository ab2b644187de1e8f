/*
 * Converts any value into exactly one export cell, which holds the base class's PrepareString text
 * for it, using the property descriptor passed to the base constructor.
 */
using Com.Torsatra.ServiceManager.BaseUI.Property;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    public sealed class ExportObjectToStringConverter : BaseExportDataConverter
    {
        #region Constructor

        public ExportObjectToStringConverter(IPropertyDescriptor propertyDescriptor)
            : base(propertyDescriptor)
        {
        }
        #endregion

        #region Public Interface

        public override IReadOnlyList<ExportData> GetData(object objValue)
        {
            var value = PrepareString(objValue);
            return new List<ExportData> { new ExportData { Value = value } };
        }
        #endregion
    }
}
