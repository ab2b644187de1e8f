/*
 * Immutable win totals for one entity, with a name and a hand count. Both amounts are Money in the
 * same wallet, and their sum is exposed as Amount and as the summable value used for totals.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    public class BbjWinStats : Entity, ISummableValueObject
    {
        public BbjWinStats(BLBaseGUID id, string name, decimal handsAmount, decimal otherAmount,
            BLBaseGUID walletId, int hands) : base(id)
        {
            Name = name;
            HandsAmount = new Money(handsAmount, walletId);
            OtherAmount = new Money(otherAmount, walletId);
            Hands = hands;
        }

        public string Name { get; }

        /// <summary>
        /// Recomputed on each read from the two stored amounts.
        /// </summary>
        public Money Amount => HandsAmount + OtherAmount;
        public Money HandsAmount { get; }
        public Money OtherAmount { get; }
        public int Hands { get; }
        public ISummableValue SummableValue => Amount;
    }
}
