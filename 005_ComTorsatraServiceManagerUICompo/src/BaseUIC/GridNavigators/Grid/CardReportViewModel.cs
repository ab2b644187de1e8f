/*
 * Card-style grid report view model: the base constructor links the grid to the report data, then
 * this one registers itself with the grid, and row captions come from each row's IReportObject.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid
{
    public class CardReportViewModel : GridReportViewModel
    {
        public CardReportViewModel(ReportData reportData, CardReportGrid reportGrid) : base(reportData, reportGrid)
        {
            reportGrid.SetViewModel(this);
        }

        public string GetCardCaption(int row)
        {
            return ((IReportObject) GetObject(row)).GetCaption();
        }
    }
}
