/*
 * Lists report objects as a set of read-only cards. Each card gets a new ReportLayoutViewModel
 * with its own ReportLayoutItemsViewModel, and all cards share one value factory, session
 * environment and navigation service.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.SingleObject;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Layout
{
    public class ReportLayoutsListViewModel : SingleObjectsListReportViewModel<ReportLayoutViewModel, BLBase>
    {
        private readonly CardLayoutItemValueViewModelFactory cardLayoutItemValueViewModelFactory;
        private readonly INavigationService navigationService;
        private readonly ISessionEnvironment sessionEnvironment;

        public ReportLayoutsListViewModel(CardLayoutItemValueViewModelFactory cardLayoutItemValueViewModelFactory,
            ISessionEnvironment sessionEnvironment, INavigationService navigationService)
        {
            this.cardLayoutItemValueViewModelFactory = cardLayoutItemValueViewModelFactory;
            this.sessionEnvironment = sessionEnvironment;
            this.navigationService = navigationService;
        }

        /// <summary>
        /// Called once for each object added; the items view model is not shared, because each card
        /// disposes its own in Clear.
        /// </summary>
        protected override ReportLayoutViewModel CreateSingleObjectReportViewModel()
        {
            var layoutItemsViewModel = new ReportLayoutItemsViewModel(cardLayoutItemValueViewModelFactory,sessionEnvironment);
            return new ReportLayoutViewModel(layoutItemsViewModel, navigationService);
        }

        /// <summary>
        /// Unlike the base ClearData, which does nothing, this disposes every card's layout items
        /// and then empties the list through Clear.
        /// </summary>
        public override void ClearData()
        {
            foreach (var viewModel in Items)
            {
                viewModel.Clear();
            }
            Clear();
        }
    }
}
