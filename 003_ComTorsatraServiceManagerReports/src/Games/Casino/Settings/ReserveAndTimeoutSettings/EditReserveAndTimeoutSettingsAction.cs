using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.View;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings
{
    /// <summary>
    /// Opens the reservation and timeout settings of the slot machines of the lobby pool.
    /// </summary>
    internal class EditReserveAndTimeoutSettingsAction : ServerTreeAction
    {
        public override string GetCaption() => "Slot reservation and timeouts";

        protected override string Permission => "Edit slot reservation and timeouts";

        protected override void Execute(IServer server)
        {
            new ReserveAndTimeoutsSettingsWindow(CreateViewModel(server)).Show();
        }

        /// <summary>
        /// The editor of the lobby pool's settings.
        /// </summary>
        public static ReserveAndTimeoutSettingsViewModel CreateViewModel(IServer server)
        {
            var lobby = SessionDataCache.Instance[server].Constants.SlotMachineAvailabilityTypes.Lobby;
            return new ReserveAndTimeoutSettingsViewModel(new ReserveAndTimeoutSettingsService(server, lobby));
        }
    }
}
