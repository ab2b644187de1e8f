/*
 * Lays out the explorer in code and keeps it in step with a BLControllerBase, which holds all
 * report state: servers, nodes, filter layout, report data and rows. The view only forwards user
 * input to the controller, such as opening a node, applying the filter, selecting rows and running
 * actions. It redraws when the controller raises TreeLoaded or ReportChanged, both of which are
 * handled through Dispatcher.Invoke. Every controller task and every action call goes through a
 * Run overload, so errors reach MessageHelper.ProcessError instead of escaping an event handler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// An explorer in the main window: the report tree of each server on the left and the open
    /// report's filter panel and grid on the right. Selecting a node opens it; the panel's Load
    /// button loads it again with the filter's values; a double-click on rows runs the report's
    /// default action; the tree's and the rows' actions are in their context menus.
    /// </summary>
    public class ExplorerView : UserControl
    {
        private readonly BLControllerBase controller;

        private readonly TreeView tree = new TreeView();

        private readonly ReportGridView grid = new ReportGridView();

        private readonly LayoutItemsView filterPanel = new LayoutItemsView();

        /// <summary>
        /// The button starts disabled, and ShowReport enables it only while the controller has a
        /// filter layout.
        /// </summary>
        private readonly Button loadButton = new Button { Content = "Load", Margin = new Thickness(8, 0, 8, 8), HorizontalAlignment = HorizontalAlignment.Left, IsEnabled = false };

        /// <summary>
        /// This is the report data last shown. Comparing against it tells a newly opened report
        /// from a refresh of the open one.
        /// </summary>
        private ReportData reportData;

        private ReportGridViewModel report;

        public ExplorerView(BLControllerBase controller)
        {
            this.controller = controller;

            tree.SelectedItemChanged += OnSelectedItemChanged;
            grid.ContextMenu = new ContextMenu();
            grid.ContextMenuOpening += OnGridContextMenuOpening;
            grid.MouseDoubleClick += OnGridDoubleClick;
            // The click starts controller.ApplyFilter, and Run reports any failure of that task.
            loadButton.Click += (sender, e) => Run(controller.ApplyFilter());

            Grid layout = new Grid();
            // There are three columns: the tree at a fixed 260 pixels, the splitter sized to its
            // own 4-pixel width, and the report panel taking the rest.
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(260) });
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            layout.ColumnDefinitions.Add(new ColumnDefinition());
            GridSplitter splitter = new GridSplitter { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch };
            DockPanel report = new DockPanel();
            // Both docked elements sit at the top in the order they are added, filter panel first
            // and button below it. The grid is added last and fills the remaining space.
            DockPanel.SetDock(filterPanel, Dock.Top);
            DockPanel.SetDock(loadButton, Dock.Top);
            report.Children.Add(filterPanel);
            report.Children.Add(loadButton);
            report.Children.Add(grid);
            Grid.SetColumn(splitter, 1);
            Grid.SetColumn(report, 2);
            layout.Children.Add(tree);
            layout.Children.Add(splitter);
            layout.Children.Add(report);
            Content = layout;

            // Dispatcher.Invoke runs each redraw on the view's thread and blocks whoever raised
            // the event until the redraw has finished.
            controller.TreeLoaded += (sender, e) => Dispatcher.Invoke(FillTree);
            controller.ReportChanged += (sender, e) => Dispatcher.Invoke(ShowReport);
            // The first fill shows what the controller already holds; later fills come from
            // TreeLoaded.
            FillTree();
        }

        private void FillTree()
        {
            // The tree is rebuilt from scratch each time, so the current selection and any
            // collapsed state are discarded.
            tree.Items.Clear();
            foreach (IServer server in controller.Servers)
            {
                TreeViewItem serverItem = new TreeViewItem { Header = server.ToString(), IsExpanded = true };
                AddNodes(serverItem, controller.GetNodes(server), server);
                tree.Items.Add(serverItem);
            }
        }

        /// <summary>
        /// Another report gets a new grid and its filter panel; the open one gets its new rows.
        /// </summary>
        private void ShowReport()
        {
            filterPanel.DataContext = controller.FilterLayout;
            loadButton.IsEnabled = controller.FilterLayout != null;
            // The comparison is by reference. The same ReportData keeps its grid model and
            // selection handler, and a different one, or null, replaces them.
            if (controller.ReportData != reportData)
            {
                reportData = controller.ReportData;
                report = reportData == null ? null : new ReportGridViewModel(reportData);
                if (report != null)
                {
                    report.Init();
                    // Each selection change passes the grid model's selected objects on to the
                    // controller.
                    report.AfterSelectedObject += (sender, e) => controller.SetSelectedObjects(report.SelectedObjects);
                }
                grid.DataContext = report;
            }

            // This line runs on both paths, so a new report is filled and an open one is refreshed
            // from controller.Rows; it does nothing when there is no report.
            report?.RefreshData(controller.Rows);
        }

        private void AddNodes(TreeViewItem parent, IReadOnlyList<BLReportNode> nodes, IServer server)
        {
            foreach (BLReportNode node in nodes)
            {
                // The Tag pairs the server with the node, and OnSelectedItemChanged unpacks that
                // pair to open the node.
                TreeViewItem item = new TreeViewItem { Header = node.Caption, Tag = Tuple.Create(server, node), ContextMenu = new ContextMenu() };
                // A right-click selects the item first, which also opens its node through
                // OnSelectedItemChanged before the menu is built.
                item.PreviewMouseRightButtonDown += (sender, e) => item.IsSelected = true;
                item.ContextMenuOpening += (sender, e) => FillMenu(item.ContextMenu, e, node.TreeActions, true);
                // Children pass through GetVisibleNodes, while the roots come from GetNodes. The
                // recursion builds the whole tree up front.
                AddNodes(item, controller.GetVisibleNodes(node.Children, server), server);
                parent.Items.Add(item);
            }
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Server items carry no Tag, so selecting one opens nothing.
            if ((e.NewValue as TreeViewItem)?.Tag is Tuple<IServer, BLReportNode> node)
            {
                Run(controller.OpenNode(node.Item1, node.Item2));
            }
        }

        private void OnGridDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Nothing happens when no report is shown.
            report?.CallDefaultAction();
        }

        private void OnGridContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The row menu follows the controller's current node, not the tree's selection. A node
            // that is not a BLReportNode, or no node at all, gives an empty list and therefore no
            // menu.
            BLReportNode node = controller.CurrentNode as BLReportNode;
            FillMenu(grid.ContextMenu, e, node?.RowActions ?? new IAction[0], false);
        }

        /// <summary>
        /// Hidden actions are left out; an action is enabled in its Normal state when it needs no
        /// permission check or the administrator has its permission. No items, no menu.
        /// </summary>
        private void FillMenu(ContextMenu menu, ContextMenuEventArgs e, IReadOnlyList<IAction> actions, bool callFromTree)
        {
            menu.Items.Clear();
            // One ActionArgs is shared by every item in this menu, and callFromTree tells the
            // actions whether the tree or the rows opened it.
            ActionArgs args = new ActionArgs(controller, callFromTree);
            foreach (IAction action in actions)
            {
                ActionState state = action.CheckActionState(args);
                if (state == ActionState.Hidden)
                {
                    continue;
                }

                // Because && binds tighter than ||, the check reads as
                // ENABLE_WITHOUT_PERMISSION_CHECK, or Normal together with a passed check. For
                // example, a Normal action whose permissions fail PermissionsUtils.Check is shown
                // greyed out, while a Normal SpecialAction is enabled without any check. Any state
                // other than these two shows disabled.
                bool enabled = state == ActionState.ENABLE_WITHOUT_PERMISSION_CHECK ||
                               state == ActionState.Normal && (action is SpecialAction || PermissionsUtils.Check(action.GetPermissions(), controller.CurrentServer));
                MenuItem item = new MenuItem { Header = action.GetCaption(), IsEnabled = enabled };
                // The action runs inside Run, so an exception it throws is shown rather than
                // leaving the click handler.
                item.Click += (sender, clickArgs) => Run(() => action.Call(args));
                menu.Items.Add(item);
            }

            if (menu.Items.Count == 0)
            {
                // Marking the event handled keeps WPF from opening an empty menu.
                e.Handled = true;
            }
        }

        /// <summary>
        /// This overload is for synchronous work: an exception is passed to
        /// MessageHelper.ProcessError and not rethrown.
        /// </summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        /// <summary>
        /// The method is async void so that event handlers can start a task and return at once.
        /// Awaiting inside the try routes the task's failure to MessageHelper.ProcessError.
        /// </summary>
        private static async void Run(Task task)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }
    }
}
