// Stands in for the operator's game server: the bonuses operators give players.
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string PLAYER_BONUSES = "playerBonuses";

        /// <summary>
        /// Bonuses given to players are kept in "playerBonuses", one TPlayerBonus per player.
        /// </summary>
        private void AnswerBonuses()
        {
            methods.Add(MethodIdCM.GIVE_BONUS.Name, args => GiveBonus((TGuid[])args[0], (TMoney)args[1], (string)args[2]));
        }

        /// <summary>
        /// Refuses an amount not above zero or without a wallet, no players, or a player the store
        /// does not know (then nothing is kept); else keeps the bonus for each player.
        /// </summary>
        private ServerCallReply GiveBonus(TGuid[] players, TMoney amount, string comment)
        {
            var value = DecimalOf(amount?.value);
            if (value == null || value <= 0 || amount.walletType == null || players == null || players.Length == 0)
            {
                return Refuse("WRONG_AMOUNT_OR_PLAYERS");
            }

            if (players.Any(player => store.Get<TPlayer>("players", player) == null))
            {
                return Refuse("PLAYER_NOT_FOUND");
            }

            var saved = players.Select(player => (object)store.Save(PLAYER_BONUSES, new TPlayerBonus
            {
                player = player,
                amount = amount,
                comment = comment
            })).ToList();
            return new ServerCallReply(changedObjects: saved);
        }
    }
}
