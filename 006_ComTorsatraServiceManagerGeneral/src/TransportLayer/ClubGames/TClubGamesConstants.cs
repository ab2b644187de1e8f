using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The ids of the attributes a poker table group may have (straddle, run it twice, boost...).
    /// </summary>
    [Serializable]
    public class TPokerTableAttributes : TBaseTransportObject
    {
        public TGuid straddle;

        public TGuid straddleRestraddle;

        public TGuid runItTwice;

        public TGuid runItThreeTimes;

        public TGuid flipout;

        public TGuid allInOrFold;

        public TGuid boost;

        public TGuid buttonBlind;
    }

    /// <summary>
    /// The ids of how a table group is shared among the servers of a network (local: this server's).
    /// </summary>
    [Serializable]
    public class TSharedTypes : TBaseTransportObject
    {
        public TGuid local;
    }

    /// <summary>
    /// The ids of the options a game of the games config may have.
    /// </summary>
    [Serializable]
    public class TGamesConfigOptions : TBaseTransportObject
    {
        public TGuid anteRequired;
    }
}
