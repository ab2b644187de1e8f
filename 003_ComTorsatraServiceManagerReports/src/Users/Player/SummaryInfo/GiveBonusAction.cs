using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo
{
    /// <summary>
    /// Gives the players one bonus: an amount in a wallet, with a comment. Execute opens the bonus
    /// dialog; Give sends what is typed in it to the players' server.
    /// </summary>
    internal class GiveBonusAction
    {
        private readonly IServer server;

        /// <summary>
        /// A player named more than once (selected on several rows) gets the bonus once.
        /// </summary>
        public GiveBonusAction(IEnumerable<BLPlayer> players, IServer server)
        {
            Players = players.GroupBy(player => player.Guid).Select(group => group.First()).ToList();
            this.server = server;
        }

        public IReadOnlyList<BLPlayer> Players { get; }

        /// <summary>
        /// The wallets games are played for, by id, to choose the wallet of the bonus from.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> Wallets =>
            SessionDataCache.Instance[server].GetWalletNames(WalletAttributes.Games);

        /// <summary>
        /// Opens the bonus dialog for the players.
        /// </summary>
        public static void Execute(IEnumerable<BLPlayer> players, IServer server)
        {
            new GiveBonusForm(new GiveBonusAction(players, server)).Show();
        }

        /// <summary>
        /// Why the bonus cannot be given as typed: no wallet, or an amount that is not above zero;
        /// null when it can.
        /// </summary>
        public static string Check(BLBaseGUID walletId, decimal amount)
        {
            if (walletId == null)
            {
                return "Choose the wallet of the bonus.";
            }

            return amount > 0 ? null : "The bonus amount must be above zero.";
        }

        /// <summary>
        /// Gives each player the amount in the wallet; the server's refusals come back as logic errors.
        /// </summary>
        public Task<AsyncCallEventArgs> Give(BLBaseGUID walletId, decimal amount, string comment)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GIVE_BONUS, server, new object[]
            {
                Players.Select(player => player.Guid).PrepareGUIDArray(),
                TLConverter.PrepareMoney(new Money(amount, walletId)),
                comment ?? string.Empty
            });
        }
    }
}
