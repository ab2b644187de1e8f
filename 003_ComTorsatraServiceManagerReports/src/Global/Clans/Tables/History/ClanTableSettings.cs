/*
 * Plain holder for the settings of one clan table. `ClanTableSettingsService.GetSettings` returns
 * it from the transport converter, and it is read for display. It does no checking: every property
 * takes any value set on it.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History
{
    /// <summary>
    /// The settings of one clan table as the server sent them. Timeouts and time banks are in milliseconds.
    /// </summary>
    internal class ClanTableSettings
    {
        /// <summary>
        /// The access rule, and below it the rake structure, are each carried twice, as an id and
        /// as a name.
        /// </summary>
        public BLBaseGUID AccessRuleId { get; set; }

        public string AccessRuleName { get; set; }

        public long ActionTimeout { get; set; }

        public long AdditionalTimeBank { get; set; }

        /// <summary>
        /// The ante and both stakes are `Money` values, while the buy-in limits are plain integers.
        /// </summary>
        public Money Ante { get; set; }

        public BLBaseGUID BlindPosition { get; set; }

        public BLBaseGUID ChatAccessibility { get; set; }

        public string ClanName { get; set; }

        /// <summary>
        /// The creation and expiration moments are plain `DateTime` values, with no kind or zone
        /// set here.
        /// </summary>
        public DateTime CreationDate { get; set; }

        public BLInitiator Creator { get; set; }

        public bool DisconnectionProtection { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string GameName { get; set; }

        public Money HighStake { get; set; }

        public long InitialTimeBank { get; set; }

        public Money LowStake { get; set; }

        public int MaxBuyIn { get; set; }

        public int MinBuyIn { get; set; }

        public string Name { get; set; }

        public bool Opened { get; set; }

        public string Password { get; set; }

        public BLBaseGUID RakeStructureId { get; set; }

        public string RakeStructureName { get; set; }

        public int Seats { get; set; }
    }
}
