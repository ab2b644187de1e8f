using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.PlayerAttributes.Filters
{
    /// <summary>
    /// Turns the chosen player attributes and favorite games of a filter into their transport.
    /// </summary>
    public class PlayerAttributesFilterConverter
    {
        private readonly IServer server;

        public PlayerAttributesFilterConverter(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// The attributes the players must have and must not have, and their favorite games; null
        /// when nothing is chosen.
        /// </summary>
        public TPlayerAttributesFilter ConvertToTransport(IReadOnlyDictionary<BLBaseGUID, bool> attributes, IReadOnlyDictionary<BLBaseGUID, bool> favoriteGames)
        {
            attributes = attributes ?? new Dictionary<BLBaseGUID, bool>();
            favoriteGames = favoriteGames ?? new Dictionary<BLBaseGUID, bool>();
            if (attributes.Count == 0 && favoriteGames.Count == 0)
            {
                return null;
            }

            return new TPlayerAttributesFilter
            {
                withAttributes = TLConverter.PrepareGUIDArray(attributes.Where(state => state.Value).Select(state => state.Key)),
                withoutAttributes = TLConverter.PrepareGUIDArray(attributes.Where(state => !state.Value).Select(state => state.Key)),
                favoriteGames = TLConverter.PrepareGUIDArray(favoriteGames.Where(state => state.Value).Select(state => state.Key)),
                notFavoriteGames = TLConverter.PrepareGUIDArray(favoriteGames.Where(state => !state.Value).Select(state => state.Key))
            };
        }
    }
}
