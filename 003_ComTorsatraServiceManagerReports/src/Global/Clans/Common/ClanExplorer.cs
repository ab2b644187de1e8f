using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Common
{
    /// <summary>
    /// The explorer of one or more clans, opened by a clan link; its reports are narrowed to its
    /// clans.
    /// </summary>
    internal class ClanExplorer : BLControllerBase
    {
        public const string NAME = "Clan Explorer";

        public ClanExplorer()
            : base(NAME)
        {
        }

        public override object GetRootObject()
        {
            return RootIds;
        }

        protected override void InitFilter(BLBaseFilter filter)
        {
            if (filter is IGUIDListFilter clans)
            {
                clans.Ids = RootIds;
            }
        }
    }
}
