using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.ReportsBase;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
}
