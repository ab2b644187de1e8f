using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A player-list condition on a player's nickname: one mask, or the values uploaded from a file.
    /// </summary>
    [Serializable]
    public class TPlayerNickname : TUploadFilterValues<string>
    {
    }

    /// <summary>
    /// A player-list condition on attributes: those the players must have and must not have, and
    /// their favorite games.
    /// </summary>
    [Serializable]
    public class TPlayerAttributesFilter : TBaseTransportObject
    {
        public TGuid[] withAttributes;

        public TGuid[] withoutAttributes;

        public TGuid[] favoriteGames;

        public TGuid[] notFavoriteGames;
    }

    /// <summary>
    /// The players' limits report's filter.
    /// </summary>
    [Serializable]
    public class TPlayersRestrictionsFilter : TBaseFilter
    {
        public string[] networkNames;

        public TPlayerLogin login;

        public TPlayerNickname nickName;

        public TPlayerShortId shortId;

        public TGuid[] statusesIdList;

        public TGuid[] limitTypes;

        public TPlayerAttributesFilter attributes;
    }

    /// <summary>
    /// A player with the limits set on him.
    /// </summary>
    [Serializable]
    public class TPlayersRestriction : TIdentifiableTransportObject
    {
        public TPlayer player;

        public string face;

        public TGuid[] limitTypes;

        public TGameRestriction[] restrictions;
    }

    /// <summary>
    /// A game limit of a player: its type and period, the chips and time allowed in the period,
    /// when it was set; a poker sessions limit adds its cooldown and loss limit.
    /// </summary>
    [Serializable]
    public class TGameRestriction : TBaseTransportObject
    {
        public string type;

        public string name;

        public string periodName;

        public DateTime? setOnDate;

        public TMoney chipsLimit;

        public long? timeLimit;

        public bool cooldown;

        public long? cooldownPeriod;

        public TMoney lossAmount;

        public long? lossPeriod;
    }

    /// <summary>
    /// The game limits to set on a player.
    /// </summary>
    [Serializable]
    public class TSetGameRestrictionsArgs : TBaseTransportObject
    {
        public TGuid player;

        public TGameRestriction[] restrictions;
    }
}
