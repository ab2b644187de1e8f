/*
 * Shared state between EditGoldJackpotActionLogic and its form: the loaded jackpot, its currency
 * code and pending-settings flag, a Save handler set by the action logic, and
 * UpdateGUIAfterSaving, which the action logic invokes with the save's IsLoaded result.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot
{
    class EditGoldJackpotBean
    {
        // On form
        string currencyCode;
        BLGoldJackpot jackpot;
        bool hasPendingSettings;

        // Handlers:
        public SimpleHandler Save;

        public BoolHandler UpdateGUIAfterSaving;

        public BLGoldJackpot Jackpot { get => jackpot; set => jackpot = value; }
        public bool HasPendingSettings { get => hasPendingSettings; set => hasPendingSettings = value; }
        public string CurrencyCode { get => currencyCode; set => currencyCode = value; }
    }
}
