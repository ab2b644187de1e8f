/*
 * Gold jackpot entry: a Jackpot keyed by id with a name, a current amount, and two sets of gold
 * jackpot settings, the active ones and the pending ones. All values are fixed by the constructor
 * and can only be read from outside.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLGoldJackpot : Jackpot
    {
        public BLGoldJackpot(BLBaseGUID id, string name,
                             Money currentAmount, BLGoldJackpotSettings jackpotSettings, BLGoldJackpotSettings pendingSettings)
            : base(id) {
            Name = name;
            CurrentJackpotAmount = currentAmount;
            JackpotSettings = jackpotSettings;
            // Stored exactly as passed in, with no check or copy.
            PendingSettings = pendingSettings;
        }

        public string Name { get; private set; }
        public Money CurrentJackpotAmount { private set; get; }
        public BLGoldJackpotSettings JackpotSettings { get; private set; }
        public BLGoldJackpotSettings PendingSettings { get; private set; }
    }
}
