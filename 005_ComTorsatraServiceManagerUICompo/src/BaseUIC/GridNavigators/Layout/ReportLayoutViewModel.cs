/*
 * View model for one report object shown as a read-only card. SetData stores the object, loads it
 * into the layout items view model through an ObjectLayoutEditorsModel, and computes a server
 * caption. A double click in the view runs CallDefaultActionCommand, which asks the navigation
 * service for the default action on this object. Clear disposes the layout items.
 */
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.SingleObject;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl;
using DevExpress.Mvvm;
using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Layout
{
    public class ReportLayoutViewModel : SingleObjectReportViewModel<BLBase>, ICardViewModel
    {
        private readonly INavigationService navigationService;

        public ReportLayoutViewModel(ReportLayoutItemsViewModel layoutItemsViewModel,
            INavigationService navigationService)
        {
            LayoutItemsViewModel = layoutItemsViewModel;
            this.navigationService = navigationService;
            CallDefaultActionCommand = new DelegateCommand(CallDefaultAction);
        }

        public ReportLayoutItemsViewModel LayoutItemsViewModel { get; }

        public ICommand CallDefaultActionCommand { get; }

        private string serverName;

        public string ServerName
        {
            get => serverName;
            private set => SetPropertyValue(ref serverName, value, nameof(ServerName));
        }

        public bool EnableCopyAndExportData => LayoutItemsViewModel.EnableCopyAndExportData;

        public override void SetData(BLBase reportObject)
        {
            // The base call stores the object first, because CallDefaultAction later reads it
            // through Object.
            base.SetData(reportObject);
            var model = new ObjectLayoutEditorsModel(reportObject);
            // The card is always read-only, and this flag is set before LoadObject runs.
            LayoutItemsViewModel.IsReadOnly = true;
            LayoutItemsViewModel.LoadObject(model);
            ServerName = GetServerName(reportObject);
        }

        /// <summary>
        /// The layout items view model is disposed, so this instance should not be loaded again
        /// afterwards.
        /// </summary>
        public void Clear()
        {
            LayoutItemsViewModel.Dispose();
        }

        /// <summary>
        /// Objects implementing IFacedObject show their faces text; any other object shows its
        /// Server converted to text.
        /// </summary>
        private static string GetServerName(BLBase reportObject)
        {
            if (reportObject is IFacedObject facedObject)
            {
                return facedObject.GetFaces();
            }
            return reportObject.Server.ToString();
        }

        private void CallDefaultAction()
        {
            // The navigation service receives an array holding just the current object.
            navigationService.CallDefaultAction(new[] { Object });
        }
    }
}
