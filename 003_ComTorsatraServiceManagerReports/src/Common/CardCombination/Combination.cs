using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination
{
    /// <summary>
    /// A poker card combination the server knows, listed under its group.
    /// </summary>
    public class Combination
    {
        public Combination(BLBaseGUID id, string name, string group, bool? canSetPocketCardsInTop3ofFullHouse)
        {
            Id = id;
            Name = name;
            Group = group;
            CanSetPocketCardsInTop3ofFullHouse = canSetPocketCardsInTop3ofFullHouse;
        }

        public BLBaseGUID Id { get; }

        public string Name { get; }

        public string Group { get; }

        /// <summary>
        /// Whether a bad-beat jackpot with this minimal combination may require the pocket cards
        /// in the top three of a full house; null when the server does not say.
        /// </summary>
        public bool? CanSetPocketCardsInTop3ofFullHouse { get; }
    }
}
