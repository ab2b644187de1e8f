/*
 * Builds the points multipliers editor for four contest kinds, each a preset of caption,
 * description and column headers over the same view model. Every method takes the wallet
 * multiplier table and a read-only flag. It passes the table and the stored session context to the
 * constructor and then fills in the texts. Only Lottery marks the multiplier column as integer,
 * matching its ticket counts.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers
{
    internal class PointsMultipliersViewModelFactory
    {
        /// <summary>
        /// Session context handed to every view model built here.
        /// </summary>
        private readonly SessionContext context;

        public PointsMultipliersViewModelFactory(SessionContext context)
        {
            this.context = context;
        }

        public PointsMultipliersViewModel CashDrop(WalletRangedValues walletPointsMultipliers, bool isReadOnly)
        {
            return new PointsMultipliersViewModel(walletPointsMultipliers, context)
                   {
                       Caption = "Edit table stakes multipliers",
                       Description = "Players' prizes will be multiplied according table high stake",
                       WalletMultipliersViewModel =
                       {
                           RangeColumnHeader = "Table high stake"
                       },
                       MultiplierColumnHeader = "Prize multiplier",
                       IsReadOnly = isReadOnly
                   };
        }

        public PointsMultipliersViewModel Lottery(WalletRangedValues walletPointsMultipliers, bool isReadOnly)
        {
            return new PointsMultipliersViewModel(walletPointsMultipliers, context)
                   {
                       Caption = "Table stake multipliers",
                       Description = "Number of tickets will be multiplied according table high stake",
                       WalletMultipliersViewModel =
                       {
                           RangeColumnHeader = "Tables high stake"
                       },
                       MultiplierColumnHeader = "Tickets multiplier",
                       MultiplierIsInteger = true,
                       IsReadOnly = isReadOnly
                   };
        }

        public PointsMultipliersViewModel Hcl(WalletRangedValues walletPointsMultipliers, bool isReadOnly)
        {
            return new PointsMultipliersViewModel(walletPointsMultipliers, context)
                   {
                       Caption = "Table stake multipliers",
                       Description = "Earned LBP will be multiplied according table high stake",
                       WalletMultipliersViewModel =
                       {
                           RangeColumnHeader = "Tables high stake"
                       },
                       MultiplierColumnHeader = "Earned LBP multiplier",
                       IsReadOnly = isReadOnly
                   };
        }

        public PointsMultipliersViewModel Tlt(WalletRangedValues walletPointsMultipliers, bool isReadOnly)
        {
            return new PointsMultipliersViewModel(walletPointsMultipliers, context)
                   {
                       Caption = "Tournament buy-in multipliers",
                       Description = "Earned LBP will be multiplied according tournament buy-in cost",
                       WalletMultipliersViewModel =
                       {
                           RangeColumnHeader = "Tournament buy-in"
                       },
                       MultiplierColumnHeader = "Earned LBP multiplier",
                       IsReadOnly = isReadOnly
                   };
        }
    }
}
