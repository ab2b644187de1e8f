using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.RemoteActivity
{
    /// <summary>
    /// Opens the remote activity dialog for a player and records the activity typed in it on the
    /// player's server.
    /// </summary>
    internal class AddRemoteActivityActionLogic
    {
        private readonly IServer server;

        public AddRemoteActivityActionLogic(BLPlayer player, IServer server)
        {
            Player = player;
            this.server = server;
        }

        public BLPlayer Player { get; }

        /// <summary>
        /// The remote systems the server is joined to, to choose the activity's system from.
        /// </summary>
        public IReadOnlyList<BLRemoteSystemInfo> RemoteSystems =>
            SessionDataCache.Instance[server].RemoteSystemsConfig.RemoteSystems;

        /// <summary>
        /// The wallets games are played for, by id, to choose the wallet of the amounts from.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> Wallets =>
            SessionDataCache.Instance[server].GetWalletNames(WalletAttributes.Games);

        public void Call()
        {
            new AddRemoteActivityForm(this).Show();
        }

        /// <summary>
        /// Why the activity cannot be recorded as typed: no remote system, no activity id or no
        /// wallet; null when it can.
        /// </summary>
        public static string Check(BLRemoteSystemInfo remoteSystem, string activity, BLBaseGUID walletId)
        {
            if (remoteSystem == null)
            {
                return "Choose the remote system.";
            }

            if (string.IsNullOrWhiteSpace(activity))
            {
                return "Enter the activity.";
            }

            return walletId == null ? "Choose the wallet." : null;
        }

        /// <summary>
        /// Records the activity, every amount in the one wallet; the server's refusals come back as
        /// logic errors.
        /// </summary>
        public Task<AsyncCallEventArgs> Add(BLRemoteSystemInfo remoteSystem, string activity, BLBaseGUID walletId,
            decimal amount, decimal bets, decimal bonusBets, decimal wins, decimal houseRevenue, string comment)
        {
            var remoteActivity = new BLRemoteActivity(Player, remoteSystem.RemoteSystemId, remoteSystem.RemoteSystemName,
                new BLBaseGUID(activity.Trim()), walletId, amount, bets, bonusBets, wins, houseRevenue, comment);
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.ADD_REMOTE_ACTIVITY, server, new object[] { remoteActivity });
        }
    }
}
