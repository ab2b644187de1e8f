/*
 * Edit view model for the accumulate-winnings mission; the shared casino-game details view model
 * supplies MoneyValue and SelectedWallet. CreateMission and SaveMission turn those two values into
 * a Money for Wins. SetMission copies Wins back into them. Each override runs the base logic
 * first, then handles only the winnings.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.AccumulateWinnings.View
{
    internal class AccumulateWinningsMissionDetailsViewModel :
        MinBetCasinoGameMissionDetailsViewModel<AccumulateWinningsMission>
    {
        public AccumulateWinningsMissionDetailsViewModel(
            MinDepositLimitViewModel minDepositLimitViewModel,
            AccessRuleSingleSelectionViewModel gamesFilterViewModel,
            BLSessionData sessionData
        )
            : base(minDepositLimitViewModel, gamesFilterViewModel, sessionData)
        {
        }

        public override WebDocPage WebDocPage => WebDocPages.DOCS_URL_CONTESTS_MB_ACCUMULATE_WINNINGS;

        protected override AccumulateWinningsMission CreateMission(IReadOnlyList<MissionName> names)
        {
            // A zero MoneyValue makes the constructor throw, because the Wins setter rejects zero.
            return new AccumulateWinningsMission(names, new Money(MoneyValue, SelectedWallet));
        }

        protected override void SetMission(AccumulateWinningsMission mission)
        {
            base.SetMission(mission);
            var instantPrize = mission.Wins;
            // The wallet is copied only for a non-zero amount, so a zero Wins leaves the currently
            // selected wallet in place, while MoneyValue is still copied.
            if (!instantPrize.IsZero)
            {
                SelectedWallet = instantPrize.Wallet;
            }

            MoneyValue = instantPrize.Value;
        }

        protected override void SaveMission(AccumulateWinningsMission mission)
        {
            base.SaveMission(mission);
            // Assigning through the Wins setter means a zero MoneyValue throws here, after
            // base.SaveMission has already run.
            mission.Wins = new Money(MoneyValue, SelectedWallet);
        }
    }
}
