/*
 * Card layout items view model for report objects: it hides two properties and builds
 * ReportLayoutItemViewModel items, passing the inherited Server.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Layout
{
    public class ReportLayoutItemsViewModel : CardLayoutItemsViewModel
    {
        private const string SERVER_NAME = "ServerName";

        public ReportLayoutItemsViewModel(CardLayoutItemValueViewModelFactory cardLayoutItemValueViewModelFactory,
            ISessionEnvironment sessionEnvironment) :
            base(cardLayoutItemValueViewModelFactory, sessionEnvironment)
        {
        }

        protected override bool CheckProperty(string propertyName)
        {
            // ServerName and GuidString get no layout items; ReportLayoutViewModel shows the
            // server name separately in its ServerName property.
            return propertyName != SERVER_NAME && propertyName != nameof(IReportObject.GuidString);
        }

        protected override LayoutItemViewModel CreateLayoutItemViewModel(DescWrapper propDesc,
            IPropertyDescriptor propertyDescriptor,
            ILayoutItemValueViewModel layoutItemValueViewModel)
        {
            return new ReportLayoutItemViewModel(propDesc, propertyDescriptor, Server, layoutItemValueViewModel);
        }
    }
}
