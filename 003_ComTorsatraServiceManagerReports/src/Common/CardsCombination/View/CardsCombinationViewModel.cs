using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CardsCombination.View
{
    /// <summary>
    /// The choice of a card combination among those of the selected game type, and the pocket cards
    /// it must be made with.
    /// </summary>
    internal class CardsCombinationViewModel : BaseViewModel
    {
        private bool combinationMustIncludePocketCards;
        private string pocketCard1;
        private string pocketCard2;
        private bool pocketCardsPaired;
        private bool pocketCardsSuited;

        public CardsCombinationViewModel(CardCombinationsSingleSelectViewModel combinationsViewModel)
        {
            CombinationsViewModel = combinationsViewModel;
        }

        public CardCombinationsSingleSelectViewModel CombinationsViewModel { get; }

        /// <summary>
        /// The card ranks a pocket card may have.
        /// </summary>
        public IReadOnlyList<string> PocketCards { get; } = new[] { "A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2" };

        public BLBaseGUID SelectedCombination
        {
            get => CombinationsViewModel.SelectedKey;
            set => CombinationsViewModel.SelectedKey = value;
        }

        public bool CombinationMustIncludePocketCards
        {
            get => combinationMustIncludePocketCards;
            set => SetPropertyValue(ref combinationMustIncludePocketCards, value);
        }

        public string PocketCard1
        {
            get => pocketCard1;
            set => SetPropertyValue(ref pocketCard1, value);
        }

        public string PocketCard2
        {
            get => pocketCard2;
            set => SetPropertyValue(ref pocketCard2, value);
        }

        public bool PocketCardsPaired
        {
            get => pocketCardsPaired;
            set => SetPropertyValue(ref pocketCardsPaired, value);
        }

        public bool PocketCardsSuited
        {
            get => pocketCardsSuited;
            set => SetPropertyValue(ref pocketCardsSuited, value);
        }

        /// <summary>
        /// Lists the game type's combinations; the chosen one stays chosen when the game type lists
        /// it too, else the first is chosen.
        /// </summary>
        public void GameTypeChanged(BLBaseGUID gameType, SclGameTypeConfig gameConfig)
        {
            CombinationsViewModel.SetCombinationGroups(gameConfig.CombinationGroups);
            if (SelectedCombination == null)
            {
                CombinationsViewModel.SelectFirst();
            }
        }

        public void SetData(PocketCardsCombination pocketCardsCombination)
        {
            CombinationMustIncludePocketCards = pocketCardsCombination.CombinationMustIncludePocketCards;
            PocketCard1 = pocketCardsCombination.PocketCard1;
            PocketCard2 = pocketCardsCombination.PocketCard2;
            PocketCardsPaired = pocketCardsCombination.PocketCardsPaired;
            PocketCardsSuited = pocketCardsCombination.PocketCardsSuited;
        }

        /// <summary>
        /// Writes the pocket cards into the given object; without the requirement they are cleared.
        /// </summary>
        public void Save(PocketCardsCombination pocketCardsCombination)
        {
            if (CombinationMustIncludePocketCards)
            {
                pocketCardsCombination.SetPocketCards(PocketCard1, PocketCard2, PocketCardsPaired, PocketCardsSuited);
                return;
            }

            pocketCardsCombination.ClearPocketCards();
        }
    }
}
