/*
 * Base view model for casino game missions that have a least bet a round. Init hands the bean's
 * casino access rules and currencies to the games filter selector and the per-currency limit
 * editor. SetMission loads both editors and the internal wallet value from a mission, and
 * SaveMission writes them back. The wallet list comes from the session's general wallets, while
 * MoneyValue and SelectedWallet are only held here for subclasses.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.View
{
    /// <summary>
    /// Base for casino missions with a minimum bet: the games filter, the least bet a round per
    /// currency and for the internal wallet, and an amount in a chosen wallet for the subclasses.
    /// </summary>
    internal abstract class MinBetCasinoGameMissionDetailsViewModel<TMission> : MissionDetailsViewModel<TMission>
        where TMission : MinBetCasinoGamesMission
    {
        private decimal moneyValue;
        private BLBaseGUID selectedWallet;
        private decimal? minBetPerRoundForInternalWallet;

        protected MinBetCasinoGameMissionDetailsViewModel(
            MinDepositLimitViewModel minDepositLimitViewModel,
            AccessRuleSingleSelectionViewModel gamesFilterViewModel,
            BLSessionData sessionData)
        {
            MinBetPerRoundViewModel = minDepositLimitViewModel;
            GamesFilterViewModel = gamesFilterViewModel;
            // Fetched once at construction from the session's wallets that have the General
            // attribute.
            Wallets = ComboUtils.GetGuidItemViewModels(sessionData.GetWalletNames(WalletAttributes.General));
            // New missions count winnings in the first wallet.
            selectedWallet = Wallets.FirstOrDefault()?.Key;
        }

        /// <summary>
        /// The least bet a round per currency code; checked when the mission has one.
        /// </summary>
        public MinDepositLimitViewModel MinBetPerRoundViewModel { get; }

        public AccessRuleSingleSelectionViewModel GamesFilterViewModel { get; }

        public ObservableCollection<GuidItemViewModel> Wallets { get; }

        public decimal MoneyValue
        {
            get => moneyValue;
            set => SetPropertyValue(ref moneyValue, value);
        }

        public BLBaseGUID SelectedWallet
        {
            get => selectedWallet;
            set => SetPropertyValue(ref selectedWallet, value);
        }

        public decimal? MinBetPerRoundForInternalWallet
        {
            get => minBetPerRoundForInternalWallet;
            set => SetPropertyValue(ref minBetPerRoundForInternalWallet, value);
        }

        public override void Init(MissionBasedContestBean bean)
        {
            // Supplies the options that the keys and currencies set in SetMission refer to.
            GamesFilterViewModel.SetData(bean.CasinoAccessRules);
            MinBetPerRoundViewModel.Bean = bean.CurrenciesBean;
        }

        public override void SetReadOnly(bool isReadonly)
        {
            base.SetReadOnly(isReadonly);
            GamesFilterViewModel.IsReadOnly = isReadonly;
            MinBetPerRoundViewModel.SetReadOnly(isReadonly);
        }

        protected override void SetMission(TMission mission)
        {
            GamesFilterViewModel.SelectedKey = mission.GamesFilterId;
            // The box is ticked only for a non-empty list, so a null or empty list leaves it
            // unticked.
            MinBetPerRoundViewModel.IsChecked = mission.MinBetPerRound != null && mission.MinBetPerRound.Any();
            // Keyed by currency code, so ToDictionary throws if a mission lists the same currency
            // twice.
            MinBetPerRoundViewModel.Value = (mission.MinBetPerRound ?? new CurrencyMoney[0]).ToDictionary(bet => bet.Currency, bet => bet.Amount);
            MinBetPerRoundForInternalWallet = mission.MinBetPerRoundForInternalWallet;
        }

        /// <summary>
        /// An unchecked least bet a round is saved as none.
        /// </summary>
        protected override void SaveMission(TMission mission)
        {
            mission.GamesFilterId = GamesFilterViewModel.SelectedKey;
            // An unticked box or a null value saves an empty list, never null, so a mission loaded
            // with null comes back with an empty list. For example, ticked with {USD: 1.00}, it
            // saves one CurrencyMoney("USD", 1.00).
            mission.MinBetPerRound = MinBetPerRoundViewModel.IsChecked && MinBetPerRoundViewModel.Value != null
                ? MinBetPerRoundViewModel.Value.Select(bet => new CurrencyMoney(bet.Key, bet.Value)).ToList()
                : new List<CurrencyMoney>();
            // Copied as is, whatever the state of the checkbox above.
            mission.MinBetPerRoundForInternalWallet = MinBetPerRoundForInternalWallet;
        }
    }
}
