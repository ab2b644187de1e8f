using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History
{
    /// <summary>
    /// What the clan table settings window looks up: the session's games by name, the
    /// first money format, and the chat accessibility and initiator type names.
    /// </summary>
    internal class ClanTableSettingsData
    {
        public IDictionary<string, BLBaseGame> Games { get; set; }

        public IMoneyFormat MoneyFormat { get; set; }

        public IReadOnlyDictionary<BLBaseGUID, string> ChatAccessNames { get; set; }

        public IReadOnlyDictionary<BLBaseGUID, string> InitiatorTypeNames { get; set; }
    }
}
