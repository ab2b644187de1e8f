using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A player referred by another: both players, the date, the promotional code used and the
    /// bonuses both got.
    /// </summary>
    [Serializable]
    public class TReferredPlayer : TIdentifiableTransportObject
    {
        public TPlayer player;

        public TPublicPlayerInfo referredPlayer;

        public string promoCodeName;

        public string promotions;

        public DateTime? referred;

        public TBonusReward[] referredBonus;

        public TBonusReward[] referrerBonus;
    }

    /// <summary>
    /// The referred players report's filter; referringPlayersGuidList narrows it to the players
    /// who referred them.
    /// </summary>
    [Serializable]
    public class TReferredPlayersFilter : TBaseFilter
    {
        public string promoCodeName;

        public TGuid[] promotionsStatuses;

        public string referredPlayerAccountMask;

        public TGuid[] referredPlayerStatuses;

        public TGuid[] referringPlayersGuidList;
    }
}
