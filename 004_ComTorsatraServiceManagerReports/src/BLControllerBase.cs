using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Filter;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// An explorer: the report tree registered for its name on each server logged in to, the node
    /// open in it and that node's report, loaded through the node's filter.
    /// </summary>
    public abstract class BLControllerBase : IController, IReportContext
    {
        private static readonly BLBase[] NoObjects = new BLBase[0];

        private IReadOnlyList<BLBase> selectedObjects = NoObjects;

        private int loads;

        protected BLControllerBase(string explorer)
        {
            Explorer = explorer;
            Servers = new IServer[0];
        }

        /// <summary>
        /// The name the explorer is registered by, also its caption.
        /// </summary>
        public string Explorer { get; }

        /// <summary>
        /// The ids of the objects the explorer is opened for; null for the default explorer.
        /// </summary>
        public BLGUIDList RootIds { get; private set; }

        /// <summary>
        /// The servers whose trees the explorer shows: those logged in to when it was loaded.
        /// </summary>
        public IReadOnlyList<IServer> Servers { get; private set; }

        public object CurrentNode { get; private set; }

        public IServer CurrentServer { get; private set; }

        /// <summary>
        /// The filter the open report was loaded through.
        /// </summary>
        public BLBaseFilter CurrentFilter { get; private set; }

        /// <summary>
        /// The filter panel of the open report: a field per property of its filter; null when no
        /// report is open.
        /// </summary>
        public FilterLayoutItemsViewModel FilterLayout { get; private set; }

        /// <summary>
        /// The open report's columns and navigation, from which its grid is built; null when no
        /// report is open.
        /// </summary>
        public ReportData ReportData { get; private set; }

        /// <summary>
        /// The rows of the open report.
        /// </summary>
        public IReadOnlyList<BLBase> Rows { get; private set; } = NoObjects;

        public IReportContext CurrentReportContext => this;

        public ILinksManager LinksManager => ReportLinksManager.Instance;

        public IReadOnlyList<BLBase> SelectedObjects => selectedObjects;

        bool IReportContext.IsOpenCardAllowed => (CurrentNode as BLReportNode)?.IsOpenCardAllowed == true;

        /// <summary>
        /// Raised when another report opens (ReportData changes) or the open one is loaded again.
        /// </summary>
        public event EventHandler ReportChanged;

        /// <summary>
        /// Raised when Load has set the servers whose trees the explorer shows.
        /// </summary>
        public event EventHandler TreeLoaded;

        public virtual void Load(BLGUIDList rootIds)
        {
            RootIds = rootIds;
            Servers = ServerManager.Instance.GetAllActiveServers();
            TreeLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The top nodes the server's features allow.
        /// </summary>
        public IReadOnlyList<BLReportNode> GetNodes(IServer server)
        {
            return GetVisibleNodes(ReportNodesManager.Instance.GetNodes(Explorer), server);
        }

        public IReadOnlyList<BLReportNode> GetVisibleNodes(IEnumerable<BLReportNode> nodes, IServer server)
        {
            return nodes.Where(node => FeatureManager.Instance.HasFeatures(node.Features, server)).ToList();
        }

        /// <summary>
        /// Opens the node of the server's tree: a report loads its rows through a new filter; a
        /// folder closes the open report.
        /// </summary>
        public async Task OpenNode(IServer server, BLReportNode node)
        {
            CurrentServer = server;
            CurrentNode = node;
            CurrentFilter = node.IsReport ? node.CreateFilter(server) : null;
            if (CurrentFilter != null)
            {
                InitFilter(CurrentFilter);
            }
            FilterLayout?.Dispose();
            FilterLayout = CurrentFilter == null ? null : new FilterLayoutItemsViewModel(new LayoutItemValueViewModelFactory());
            FilterLayout?.LoadObject(new ObjectLayoutEditorsModel(CurrentFilter));
            ReportData = null;
            Rows = NoObjects;
            selectedObjects = NoObjects;
            await LoadReport();
        }

        /// <summary>
        /// Narrows a new filter of the open node to what the explorer is opened for; by default it
        /// stays as made.
        /// </summary>
        protected virtual void InitFilter(BLBaseFilter filter)
        {
        }

        /// <summary>
        /// Loads the open report again with its current filter; its rows are replaced and the
        /// selection is cleared.
        /// </summary>
        public async Task LoadReport()
        {
            BLReportNode node = CurrentNode as BLReportNode;
            if (node == null || !node.IsReport)
            {
                ReportChanged?.Invoke(this, EventArgs.Empty);
                return;
            }

            IServer server = CurrentServer;
            int load = Interlocked.Increment(ref loads);
            IReadOnlyList<BLBase> rows = await ReportLoader.Load(server, node.RowType, CurrentFilter);
            // Another node opened, or the report was loaded again, while these rows loaded: they
            // are no longer shown.
            if (CurrentNode != node || CurrentServer != server || load != loads)
            {
                return;
            }

            if (ReportData == null)
            {
                ReportData = new ReportData(node.RowType, new[] { server }, new NavigationService(this), new SessionEnvironment(server));
            }

            Rows = rows;
            selectedObjects = NoObjects;
            ReportChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The values of the filter panel go into the filter, and the report loads again with it. A
        /// value the filter does not take (a bad number) fails the task, as a load's error does.
        /// </summary>
        public async Task ApplyFilter()
        {
            FilterLayout?.Save();
            await LoadReport();
        }

        /// <summary>
        /// The report's grid tells the rows selected in it.
        /// </summary>
        public void SetSelectedObjects(IReadOnlyList<BLBase> objects)
        {
            selectedObjects = objects ?? NoObjects;
        }

        /// <summary>
        /// Errors are shown, since no caller waits for the reload.
        /// </summary>
        public async void ReloadReport()
        {
            try
            {
                await LoadReport();
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        /// <summary>
        /// True when the link's value is the id of one of the explorer's root objects.
        /// </summary>
        public bool IsRootObject(ILinkValue value)
        {
            return value is LinkValue link && link.Value is BLBaseGUID id && RootIds != null && RootIds.Contains(id);
        }

        public abstract object GetRootObject();
    }
}
