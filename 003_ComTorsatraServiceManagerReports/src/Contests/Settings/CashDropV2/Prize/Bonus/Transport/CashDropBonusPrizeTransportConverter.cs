/*
 * Extension methods that map the two cash drop bonus prize shapes between transport and model. One
 * is a flat prize with a maximum count. The other is split into tabs per wallet, each with rows of
 * threshold, prize and maximum count. The prize type id to send is given by the caller, not
 * derived from the prize.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Bonus.Transport
{
    /// <summary>
    /// Converts the cash drop bonus prizes both ways; their bonus settings convert through the
    /// promotions' bonus setting converter, which needs the server.
    /// </summary>
    internal static class CashDropBonusPrizeTransportConverter
    {
        public static CashDropBonusPrize Create(this TCashDropBonusesPrizes transport, IServer server)
        {
            // MaxPrizes is copied as is, and the inner prize converts with the server passed in.
            return new CashDropBonusPrize
            {
                MaxPrizes = transport.maxPrizes,
                Prize = transport.prize.Create(server)
            };
        }

        public static CashDropBonusByStakesPrize Create(this TCashDropBonusesDifferByStakesPrizes transport, IServer server)
        {
            var prize = new CashDropBonusByStakesPrize();
            // Null tabs or rows from the server become empty lists, so a prize with nothing set
            // converts without error.
            prize.SetTabs((transport.tabs ?? new TCashDropBonusTab[0]).Select(tab =>
            {
                var result = new CashDropBonusTab { WalletId = tab.walletId.GetBaseGUID() };
                result.SetRows((tab.rows ?? new TCashDropBonusTabRow[0]).Select(row => new CashDropBonusTabRow
                {
                    MaxPrizes = row.maxPrizes,
                    Prize = row.prize.Create(server),
                    Threshold = row.threshold.GetDecimal()
                }));
                return result;
            }));
            return prize;
        }

        /// <summary>
        /// The Create methods never read prizeTypes; it is set only here, from the caller's
        /// argument.
        /// </summary>
        public static TCashDropBonusesPrizes ConvertToTransport(this CashDropBonusPrize prize, TGuid prizeType)
        {
            return new TCashDropBonusesPrizes
            {
                prizeTypes = prizeType,
                maxPrizes = prize.MaxPrizes,
                prize = prize.Prize.ConvertToTransport()
            };
        }

        public static TCashDropBonusesDifferByStakesPrizes ConvertToTransport(this CashDropBonusByStakesPrize prize, TGuid prizeType)
        {
            // Each tab keeps its wallet id and its rows in order, and each threshold goes through
            // TLConverter.PrepareDecimal.
            return new TCashDropBonusesDifferByStakesPrizes
            {
                prizeTypes = prizeType,
                tabs = prize.Tabs.Select(tab => new TCashDropBonusTab
                {
                    walletId = tab.WalletId.PrepareGuid(),
                    rows = tab.Rows.Select(row => new TCashDropBonusTabRow
                    {
                        threshold = TLConverter.PrepareDecimal(row.Threshold),
                        prize = row.Prize.ConvertToTransport(),
                        maxPrizes = row.MaxPrizes
                    }).ToArray()
                }).ToArray()
            };
        }
    }
}
