using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList
{
    /// <summary>
    /// The explorer the contest settings' "View contests list" link (CONTESTS_LINK) opens for the
    /// settings: its contests list holds only the contests of those settings.
    /// </summary>
    internal class ContestSettingExplorer : BLControllerBase
    {
        public const string NAME = "Contest Setting Explorer";

        public const string CONTESTS_LINK = "CONTESTS_LINK";

        public ContestSettingExplorer()
            : base(NAME)
        {
        }

        public override object GetRootObject()
        {
            return RootIds;
        }

        protected override void InitFilter(BLBaseFilter filter)
        {
            if (filter is IGUIDListFilter contests)
            {
                contests.Ids = RootIds;
            }
        }
    }
}
