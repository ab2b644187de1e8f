/*
 * Builds one card layout item. The value view model goes to the base class, and the caption and
 * description text are resolved once at construction from the property descriptor for the given
 * property and server.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card
{
    public class CardLayoutItemViewModel : LayoutItemViewModel
    {
        #region Constructor
        public CardLayoutItemViewModel(DescWrapper propDesc, IPropertyDescriptor propertyDescriptor, IServer server, ILayoutItemValueViewModel layoutItemValueViewModel)
            : base(layoutItemValueViewModel)
        {
            Caption = propertyDescriptor.GetDisplayText(propDesc, server);
            Description = propertyDescriptor.GetDescriptionText(propDesc, server);
        }
        #endregion
    }
}
