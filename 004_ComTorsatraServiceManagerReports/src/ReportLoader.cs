using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Loads a report's rows from its server: the filter goes as its transport, and the rows come
    /// back built into the report's row type.
    /// </summary>
    public static class ReportLoader
    {
        /// <summary>
        /// A call that did not load throws, with the server's reasons if it gave any.
        /// </summary>
        public static async Task<IReadOnlyList<BLBase>> Load(IServer server, Type rowType, BLBaseFilter filter)
        {
            AsyncCallEventArgs result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_REPORT, server, new object[] { filter }, rowType);
            if (!result.IsLoaded)
            {
                throw new TorsatraException(result.LogicErrors.Count == 0
                    ? $"The report could not be loaded from {server}."
                    : $"{server} refused the report: {string.Join(", ", result.LogicErrors.Select(error => error.Code))}.");
            }

            return result.Objects.Cast<BLBase>().ToList();
        }
    }
}
