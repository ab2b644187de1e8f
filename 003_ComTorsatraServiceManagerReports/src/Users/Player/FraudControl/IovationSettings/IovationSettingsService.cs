using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    /// <summary>
    /// Saves the Iovation settings on their server and reloads the report they were opened from.
    /// </summary>
    internal class IovationSettingsService
    {
        private readonly IServer server;
        private readonly IReportContext reportContext;

        public IovationSettingsService(IServer server, IReportContext reportContext)
        {
            this.server = server;
            this.reportContext = reportContext;
        }

        public Task<AsyncCallEventArgs> UpdateIovationSettings(BLIovationSettingsArgs parameters)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_IOVATION_SETTINGS, server, new object[] { parameters.CreateTransport() }, typeof(BLIovationSettings));
        }

        /// <summary>
        /// Reloads the report once the settings are saved.
        /// </summary>
        public void UpdateReport(bool isLoaded)
        {
            if (isLoaded)
            {
                reportContext?.ReloadReport();
            }
        }
    }
}
