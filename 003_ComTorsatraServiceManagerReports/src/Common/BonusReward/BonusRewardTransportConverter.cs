using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.BonusReward
{
    /// <summary>
    /// Builds bonuses from their transports.
    /// </summary>
    public static class BonusRewardTransportConverter
    {
        public const string BONUS_TYPE_DICTIONARY = "DYID_BONUS_TYPE";

        /// <summary>
        /// The bonuses, those of one kind and wallet added together, each kind named from the
        /// server's dictionary; empty for none.
        /// </summary>
        public static SummableValues<BLBonusReward> GetBonusRewardSummableValues(TBonusReward[] transports, IServer server)
        {
            var types = AllDictionaries.Instance.GetDictionary(BONUS_TYPE_DICTIONARY, server);
            return new SummableValues<BLBonusReward>((transports ?? new TBonusReward[0]).Select(transport =>
            {
                var typeId = transport.bonusType.GetBaseGUID();
                var typeName = typeId != null && types.ContainsKey(typeId) ? types[typeId] : null;
                return new BLBonusReward(typeName, TLConverter.GetMoney(transport.amount));
            }));
        }
    }
}
