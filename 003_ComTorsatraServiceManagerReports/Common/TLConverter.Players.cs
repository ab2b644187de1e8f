using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Conversions of the players of history rows: the player as a user, his CAPTCHA and his
    /// money; and the values of a filter's list as an array.
    /// </summary>
    public static partial class TLConverter
    {
        /// <summary>
        /// The player of the transport as a user of the Player type; null for none.
        /// </summary>
        public static BLUser GetUser(TPlayer player, IServer server)
        {
            return player == null
                ? null
                : new BLUser(server)
                {
                    Name = player.account,
                    Guid = player.guid.GetBaseGUID(),
                    UserType = SessionDataCache.Instance[server].Constants.UserTypes.Player,
                    NickName = player.nickname,
                    ShortId = new ShortId(player.shortId)
                };
        }

        /// <summary>
        /// The CAPTCHA of the transport; null when the player was asked none.
        /// </summary>
        public static BLCaptcha GetCaptcha(TCaptcha captcha)
        {
            return captcha == null ? null : new BLCaptcha(captcha.result.GetBaseGUID());
        }

        /// <summary>
        /// The money of the transport in the wallet it names; the transport names no pocket
        /// (the money is cash), so the pockets only name the kind of money the row shows.
        /// </summary>
        public static Money GetMoney(TMoney money, BLWalletPocket pockets, bool showWallet)
        {
            return GetMoney(money, showWallet);
        }

        /// <summary>
        /// The values as an array; null for none, and for no values when nullIfEmpty is set.
        /// </summary>
        public static T[] PrepareArray<T>(IEnumerable<T> values, bool nullIfEmpty)
        {
            var array = values?.ToArray();
            return array == null || nullIfEmpty && array.Length == 0 ? null : array;
        }

        /// <summary>
        /// The id itself, as BLGUID.GetBase gives it for an id of a server.
        /// </summary>
        public static BLBaseGUID GetBase(this BLBaseGUID guid)
        {
            return guid;
        }
    }
}
