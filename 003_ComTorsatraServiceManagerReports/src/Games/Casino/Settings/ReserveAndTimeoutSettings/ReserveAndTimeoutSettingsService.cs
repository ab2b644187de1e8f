/*
 * Bound at construction to one server and one availability type, it reads and writes that pool's
 * timeout settings through two server calls. Both calls name
 * SlotTimeoutsSettingsTransportConverter as the result type. The constructor also takes from the
 * session data cache the availability types and their names, for the caller to show. The server
 * and type never change, so each instance serves exactly one pool.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.Transport;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings
{
    /// <summary>
    /// Loads and saves the reservation and timeout settings of one slot machine pool (an
    /// availability type) of a server.
    /// </summary>
    internal class ReserveAndTimeoutSettingsService
    {
        private readonly IServer server;
        private readonly BLBaseGUID availabilityType;

        public ReserveAndTimeoutSettingsService(IServer server, BLBaseGUID availabilityType)
        {
            this.server = server;
            this.availabilityType = availabilityType;
            var sessionData = SessionDataCache.Instance[server];
            AvailabilityTypes = sessionData.Constants.SlotMachineAvailabilityTypes;
            // The key names the server dictionary that holds the pools' display names.
            AvailabilityTypeNames = sessionData.Dictionaries.GetDictionary("DYID_SLOT_MACHINE_AVAILABILITY_TYPE");
        }

        /// <summary>
        /// The names of the pools by their ids.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> AvailabilityTypeNames { get; }

        public BLSlotMachineAvailabilityTypes AvailabilityTypes { get; }

        public async Task<SlotPoolTimeoutsSettings> GetSettings()
        {
            // The pool's id is the only argument, so the settings returned always belong to the
            // pool given at construction.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_SLOT_POOL_TIMEOUTS_SETTINGS, server,
                new object[] { availabilityType.PrepareGuid() }, typeof(SlotTimeoutsSettingsTransportConverter));

            // Expects exactly one converted object in the result, and Single throws otherwise.
            return result.Objects.Cast<SlotTimeoutsSettingsTransportConverter>().Single().Settings;
        }

        /// <summary>
        /// True when the server took the settings.
        /// </summary>
        public async Task<bool> Save(SlotPoolTimeoutsSettings settings)
        {
            // The settings are turned into their transport by the same converter type that reads
            // them.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_SLOT_POOL_TIMEOUTS_SETTINGS, server,
                new object[] { SlotTimeoutsSettingsTransportConverter.CreateTransport(settings) }, typeof(SlotTimeoutsSettingsTransportConverter));

            // Only whether the call loaded is reported; the returned objects are not read.
            return result.IsLoaded;
        }
    }
}
