/*
 * Contest jackpot entry. It is a Jackpot keyed by id that also carries a name, the wallet id
 * stored as MoneyType, and its contest settings.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLContestJackpot : Jackpot
    {
        public BLContestJackpot(BLBaseGUID id, string name, BLBaseGUID walletId, BLContestJackpotSettings settings) : base(id) {
            Name = name;
            MoneyType = walletId;
            Settings = settings;
        }

        public string Name { private set; get; }
        public BLBaseGUID MoneyType { private set; get; }
        /// <summary>
        /// This is the only property the constructor does not set and the only one with a public
        /// setter.
        /// </summary>
        public Money CurrentAmount { set; get; }
        public BLContestJackpotSettings Settings { private set; get; }
    }
}
