/*
 * Layout item view model for one property of a report object. It takes its caption from the
 * property descriptor, and its description from the descriptor when that gives one, otherwise from
 * the property's own description text.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Layout
{
    public class ReportLayoutItemViewModel : LayoutItemViewModel
    {
        public ReportLayoutItemViewModel(DescWrapper propDesc, IPropertyDescriptor propertyDescriptor, IServer server, ILayoutItemValueViewModel layoutItemValueViewModel) : base(layoutItemValueViewModel)
        {
            Caption = propertyDescriptor.GetDisplayText(propDesc, server);
            // The descriptor's description wins; only when it returns null is the DescWrapper
            // consulted, which may itself yield null.
            Description = propertyDescriptor.GetDescriptionText(server) ?? GetDescription(propDesc);
        }

        private static string GetDescription(DescWrapper propDesc)
        {
            if (!propDesc.HasDescriptionText)
            {
                return null;
            }

            return propDesc.DescriptionText;
        }
    }
}
