using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Cashier.TMAdjustment
{
    /// <summary>
    /// Adjusts the tournament money of the players by one amount in one wallet, with one comment.
    /// </summary>
    internal class PlayerTournamentMoneyAdjustmentService
    {
        private readonly IServer server;

        public PlayerTournamentMoneyAdjustmentService(IReadOnlyList<BLPlayer> players, IServer server)
        {
            Players = players;
            this.server = server;
        }

        public IReadOnlyList<BLPlayer> Players { get; }

        /// <summary>
        /// The wallets games are played for, by id, to choose the wallet of the amount from.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> Wallets =>
            SessionDataCache.Instance[server].GetWalletNames(WalletAttributes.Games);

        public Task<AsyncCallEventArgs> Adjust(Money amount, string comment)
        {
            var args = new BLSetPlayerTournamentMoneyAdjustmentArgs(amount, comment, Players.Select(player => player.Guid).ToList());
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_PLAYER_TOURNAMENT_MONEY_ADJUSTMENT, server, new object[] { args });
        }
    }
}
