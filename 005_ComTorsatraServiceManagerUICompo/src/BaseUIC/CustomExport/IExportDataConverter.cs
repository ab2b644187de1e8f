using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// Turns a property value into the cells it is exported as, one or more.
    /// </summary>
    public interface IExportDataConverter
    {
        IReadOnlyList<ExportData> GetData(object objValue);
    }
}
