/*
 * Groups the prize-related settings of a tournament. It creates a payout table selector itself,
 * while the guaranteed prize, deal making, knockout and bounty view models are assigned from
 * outside. Its load, init, default and save steps touch only the payout table selector. Loading
 * passes on the read-only state and the bean, and init selects the stored payout table by id. Save
 * writes the selected table's structure type and key back to the setting.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.GuaranteedPrize;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.DealMaking;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Knockout;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Prize
{
    class PrizeViewModel : BaseTournamentSettingViewModel
    {
        public PrizeViewModel(IMessenger messenger,
            PokerPayoutTableNavigationService pokerPayoutTableNavigationService)
        {
            // Created here and exposed read-only, unlike the other child view models, which have
            // public setters.
            PayoutTablesViewModel = new TournamentSettingPayoutTablesViewModel(messenger,
                pokerPayoutTableNavigationService);
        }

        public TournamentSettingPayoutTablesViewModel PayoutTablesViewModel
        {
            get;
        }

        public GuaranteedPrizeViewModel GuaranteedPrizeViewModel
        {
            get;
            set;
        }

        public DealMakingViewModel DealMakingViewModel
        {
            get;
            set;
        }

        public SingleKnockoutViewModel SingleKnockoutViewModel
        {
            get;
            set;
        }

        public MultipleKnockoutViewModel MultipleKnockoutViewModel
        {
            get;
            set;
        }

        public BountyViewModel BountyViewModel
        {
            get;
            set;
        }

        #region  Override base class methods
        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);

            PayoutTablesViewModel.IsReadOnly = IsReadOnly;
            PayoutTablesViewModel.Load(bean);
        }

        public void SetPayoutTables(IReadOnlyList<BLPayoutStructureItem> payoutTables)
        {
            PayoutTablesViewModel.SetData(payoutTables);
        }

        public override void SetDefault()
        {
            // Defaults to the first available cash-by-place payout table; the other child view
            // models are not touched here.
            PayoutTablesViewModel.SelectFirstAvailableCashByPlacePayoutTable();
        }

        public override void Init(BLBaseTournamentSetting tournamentSetting)
        {
            // Selects the payout table whose key is the stored id; Save later reads it back
            // through SelectedItem.
            PayoutTablesViewModel.SelectedKey = tournamentSetting.PayoutTableId;
        }

        public override void Save()
        {
            var payoutTableItemViewModel = PayoutTablesViewModel.SelectedItem;
            // With nothing selected, saving fails with an ArgumentNullException instead of writing
            // anything to the setting.
            if (payoutTableItemViewModel == null)
            {
                throw new ArgumentNullException("payoutTableItem");
            }

            // Passes both the structure type and the key, so the setting records the kind of table
            // chosen along with its id.
            tournamentSetting.SetPayoutTable(payoutTableItemViewModel.StructureType, payoutTableItemViewModel.Key);
        }
        #endregion
    }
}
