using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common
{
    /// <summary>
    /// The bonus settings an editor shows, with the data their descriptions need.
    /// </summary>
    internal class BonusSettingsBean
    {
        public List<BLBaseBonusSetting> BonusSettings { get; set; } = new List<BLBaseBonusSetting>();

        public BonusSettingsData BonusSettingsData { get; set; }
    }

    /// <summary>
    /// What describing a bonus setting needs: the server it is paid on.
    /// </summary>
    internal class BonusSettingsData
    {
        public BonusSettingsData(IServer server)
        {
            Server = server;
        }

        public IServer Server { get; }
    }
}
