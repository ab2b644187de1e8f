using System.Windows.Controls;
using System.Windows.Data;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    /// <summary>
    /// The grid of a WPF grid report. The grid's rows, selection and columns come from the
    /// ReportGridViewModel in the DataContext.
    /// </summary>
    public class ReportGridView : BaseReportColumnView, IExportToXlsReportView, IPrintableReportView
    {
        private readonly GridControl gridControl;
        private ReportGridViewModel viewModel;

        public ReportGridView()
        {
            gridControl = new GridControl { View = new TableView() };
            gridControl.SetBinding(DataControlBase.ItemsSourceProperty, new Binding(nameof(ReportGridViewModel.Rows)));
            gridControl.SetBinding(DataControlBase.SelectedItemsProperty, new Binding(nameof(ReportGridViewModel.SelectedRows)));
            var behaviors = Interaction.GetBehaviors(gridControl);
            behaviors.Add(new BestFitColumnsBehavior());
            behaviors.Add(new CustomColumnDisplayTextBehavior());
            behaviors.Add(new CopyingToClipboardBehavior());
            DataContextChanged += OnDataContextChanged;
            Content = gridControl;
        }

        protected override GridControl GridControl => gridControl;

        /// <summary>
        /// True once a saved layout was applied; the columns then keep their saved widths.
        /// </summary>
        public bool LayoutRestored { get; set; }

        /// <summary>
        /// False while the view itself changes the columns, so that those changes are not taken as the
        /// user's.
        /// </summary>
        public bool InitCompleted { get; set; }

        public void Print()
        {
            var printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(gridControl, string.Empty);
            }
        }

        public void ExportToXls(string fileName)
        {
            gridControl.View.ExportToXls(fileName);
        }

        /// <summary>
        /// The grid's columns follow the view model's columns, which the report creates in Init.
        /// </summary>
        private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (viewModel != null)
            {
                viewModel.Columns.CollectionChanged -= OnColumnsChanged;
            }

            viewModel = DataContext as ReportGridViewModel;
            if (viewModel != null)
            {
                viewModel.Columns.CollectionChanged += OnColumnsChanged;
            }

            CreateColumns();
        }

        private void OnColumnsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            CreateColumns();
        }

        private void CreateColumns()
        {
            gridControl.Columns.Clear();
            if (viewModel == null)
            {
                return;
            }

            foreach (var column in viewModel.Columns)
            {
                gridControl.Columns.Add(new GridColumn
                {
                    FieldName = column.Name,
                    Header = column.Caption,
                    Visible = column.Visible,
                    ReadOnly = column.ReadOnly,
                    DataContext = column
                });
            }
        }
    }
}
