using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers
{
    /// <summary>
    /// The explorer a player link opens for the players: its reports list only what concerns
    /// them (their filters' Ids).
    /// </summary>
    internal class PlayerExplorer : BLControllerBase
    {
        public const string NAME = "Player Explorer";

        public PlayerExplorer()
            : base(NAME)
        {
        }

        public override object GetRootObject()
        {
            return RootIds;
        }

        protected override void InitFilter(BLBaseFilter filter)
        {
            if (filter is IGUIDListFilter players)
            {
                players.Ids = RootIds;
            }
        }
    }
}
