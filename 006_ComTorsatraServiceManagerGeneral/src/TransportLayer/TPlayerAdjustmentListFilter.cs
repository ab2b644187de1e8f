using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A players' adjustments list's filter: the adjustments filter plus the players (all when
    /// null), their sites, login and short ID.
    /// </summary>
    [Serializable]
    public class TPlayerAdjustmentListFilter : TAdjustmentListFilter
    {
        public TGuid[] players;

        public string[] faces;

        public TPlayerLogin login;

        public TPlayerShortId shortId;
    }
}
