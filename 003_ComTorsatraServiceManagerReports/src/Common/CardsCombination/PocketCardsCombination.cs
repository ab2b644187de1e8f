namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CardsCombination
{
    /// <summary>
    /// The pocket cards a combination must be made with: the two card ranks and whether they are
    /// paired or suited. Unset until SetPocketCards runs.
    /// </summary>
    internal class PocketCardsCombination
    {
        public bool CombinationMustIncludePocketCards { get; private set; }
        public string PocketCard1 { get; private set; }
        public string PocketCard2 { get; private set; }
        public bool PocketCardsPaired { get; private set; }
        public bool PocketCardsSuited { get; private set; }

        /// <summary>
        /// Makes the combination require these pocket cards.
        /// </summary>
        public void SetPocketCards(string pocketCard1, string pocketCard2, bool pocketCardsPaired, bool pocketCardsSuited)
        {
            CombinationMustIncludePocketCards = true;
            PocketCard1 = pocketCard1;
            PocketCard2 = pocketCard2;
            PocketCardsPaired = pocketCardsPaired;
            PocketCardsSuited = pocketCardsSuited;
        }

        /// <summary>
        /// Drops the pocket cards requirement.
        /// </summary>
        public void ClearPocketCards()
        {
            CombinationMustIncludePocketCards = false;
            PocketCard1 = null;
            PocketCard2 = null;
            PocketCardsPaired = false;
            PocketCardsSuited = false;
        }
    }
}
