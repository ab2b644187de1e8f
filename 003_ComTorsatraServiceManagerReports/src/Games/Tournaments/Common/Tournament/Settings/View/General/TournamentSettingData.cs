using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.CompPoints.Settings;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General
{
    /// <summary>
    /// What the general part of a tournament setting's editor offers to choose from, loaded from the
    /// server once the editor opens.
    /// </summary>
    internal class TournamentSettingData
    {
        public IReadOnlyList<BLPayoutStructureItem> PayoutTables { get; set; }

        public IReadOnlyList<BountyJackpotItem> BountyJackpots { get; set; }

        public BLCompPointsSettings CompPointsSettings { get; set; }

        public IReadOnlyList<BLEntityItem> EmailTemplates { get; set; }
    }
}
