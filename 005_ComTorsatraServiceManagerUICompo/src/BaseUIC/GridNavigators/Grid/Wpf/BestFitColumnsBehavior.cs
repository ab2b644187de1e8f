/*
 * Attached to a grid control, this behavior best-fits the column widths, either when the grid
 * loads or when the view model reports added data. It skips both cases when the parent
 * ReportGridView has already restored a saved layout. On the first DataContext change it stops
 * listening for that event and subscribes to the view model's DataAdded. For non-simple view
 * models, the DataAdded handler unsubscribes itself after its first call. Each fit runs with the
 * parent view's InitCompleted set to false, and a finally block sets it back to true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class BestFitColumnsBehavior : Behavior<GridControl>
    {
        /// <summary>
        /// Temporary floor for column MinWidth during the load-time fit, so the fit cannot make a
        /// column narrower than 75.
        /// </summary>
        private const double MinColumnWidth = 75d;

        /// <summary>
        /// Set at the end of the first DataAdded call that finds columns; once it is true, the
        /// Loaded handler no longer fits.
        /// </summary>
        private bool isInitialDataLoaded;

        protected override void OnAttached()
        {
            base.OnAttached();
            GridControl.Loaded += OnGridControlLoaded;
            GridControl.DataContextChanged += OnDataContextChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Only simple view models need unsubscribing here, because non-simple ones remove the
            // handler themselves on their first DataAdded call.
            if (ViewModel.IsSimple)
            {
                ViewModel.DataAdded -= OnDataAdded;
            }

            GridControl.Loaded -= OnGridControlLoaded;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler removes itself, so later data-context changes do not subscribe again;
            // only the view model present at the first change is observed.
            GridControl.DataContextChanged -= OnDataContextChanged;
            ViewModel.DataAdded += OnDataAdded;
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            if (isInitialDataLoaded) return;
            if (ReportGridView.LayoutRestored) return;

            // Maps field name to original MinWidth, only for columns that were raised to the
            // floor, so just those are put back afterwards.
            var originalMinWidths = new Dictionary<string, double>();
            try
            {
                ReportGridView.InitCompleted = false;
                foreach (GridColumn column in Columns)
                {
                    // Written as a negated >= so that a NaN MinWidth also counts as too small. For
                    // example, a MinWidth of 40 is saved and raised to 75, while 100 is left as it
                    // is.
                    if (!(column.MinWidth >= MinColumnWidth))
                    {
                        originalMinWidths.Add(column.FieldName, column.MinWidth);
                        column.MinWidth = MinColumnWidth;
                    }
                }

                BestFitColumns();
            }
            finally
            {
                // Runs even if fitting throws, so the raised minimums only apply during the fit
                // and not to later resizing.
                foreach (var pair in originalMinWidths)
                {
                    Columns[pair.Key].MinWidth = pair.Value;
                }

                originalMinWidths.Clear();
                ReportGridView.InitCompleted = true;
            }
        }

        private void OnDataAdded()
        {
            if (!ViewModel.IsSimple)
            {
                ViewModel.DataAdded -= OnDataAdded;
            }

            // With no columns, the method returns before setting isInitialDataLoaded, so a later
            // Loaded event can still fit.
            if (!Columns.Any()) return;

            // Fits only when rows exist and no layout was restored. In every case that reaches the
            // next step the flag is set, so later Loaded events skip fitting.
            if (ViewModel.Rows != null && ViewModel.Rows.Any() && !ReportGridView.LayoutRestored)
            {
                try
                {
                    ReportGridView.InitCompleted = false;
                    BestFitColumns();
                }
                finally
                {
                    ReportGridView.InitCompleted = true;
                }
            }

            isInitialDataLoaded = true;
        }

        private void BestFitColumns()
        {
            TableView.BestFitColumns();
        }

        #region Properties

        private GridControl GridControl => base.AssociatedObject;

        /// <summary>
        /// These accessors cast again on every use. An explicit cast throws if the view, data
        /// context or parent has another type.
        /// </summary>
        private TableView TableView => (TableView)GridControl.View;

        private GridColumnCollection Columns => GridControl.Columns;

        private ReportGridViewModel ViewModel => (ReportGridViewModel)GridControl.DataContext;

        private ReportGridView ReportGridView => (ReportGridView)GridControl.Parent;

        #endregion
    }
}
