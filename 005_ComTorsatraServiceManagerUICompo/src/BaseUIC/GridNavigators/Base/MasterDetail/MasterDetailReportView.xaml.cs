/*
 * Base control for master-detail reports: Print and ExportToXls both go to the grid view that a
 * subclass returns from GetReportGridView.
 */
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base.MasterDetail
{
    /// <summary>
    /// Базовое представление для мастер-детейл отчетов
    /// </summary>
    public class MasterDetailReportView : UserControl, IExportToXlsReportView, IPrintableReportView
    {
        protected MasterDetailReportView()
        {
        }

        public void Print()
        {
            GetReportGridView().Print();
        }

        public void ExportToXls(string fileName)
        {
            GetReportGridView().ExportToXls(fileName);

        }

        protected virtual ReportGridView GetReportGridView()
        {
            // The base returns null, so a subclass has to override this before Print or
            // ExportToXls can work.
            return null;
        }
    }
}
