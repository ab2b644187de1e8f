using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// The header cells of an exported column, one per cell its values take: the caption, the currency
    /// when the report mixes currencies, the value description and the progress.
    /// </summary>
    public static class ExportCaptionsFactory
    {
        public static IReadOnlyList<string> CreateCaptions(PropDescWrapper propDescWrapper, IPropertyDescriptor propertyDescriptor,
            MoneyExportSettings settings, IReadOnlyList<IServer> servers)
        {
            var caption = propertyDescriptor.GetDisplayText(propDescWrapper, servers);
            var captions = new List<string> { caption };
            if (typeof(IMoney).IsAssignableFrom(propDescWrapper.GetInnerProperty()) && !settings.IsSingleReportCurrency)
            {
                captions.Add(caption + " currency");
            }

            if (propertyDescriptor?.ValueDescriptionFormatter != null)
            {
                captions.Add(caption + " description");
            }

            if (propertyDescriptor?.ProgressValueFormatter != null)
            {
                captions.Add(caption + " progress");
            }

            return captions;
        }
    }
}
