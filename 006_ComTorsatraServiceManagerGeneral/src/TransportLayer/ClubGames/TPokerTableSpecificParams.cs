using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The parameters of a poker table group that only its club game type has.
    /// </summary>
    [Serializable]
    public class TPokerTableSpecificParams : TBaseTransportObject
    {
        public TGuid gameType;
    }

    /// <summary>
    /// The Teen Patti limits: the boot amount, the blind rounds and the chaal and pot rates.
    /// </summary>
    [Serializable]
    public class TTeenPattiGameParams : TPokerTableSpecificParams
    {
        public TMoney bootAmount;

        public int maxBlindRounds;

        public TDecimal maxChaalRate;

        public TDecimal maxPotRate;
    }
}
