using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A player's game session statistics: the game style and the values by statistic name.
    /// </summary>
    [Serializable]
    public class TSessionStatisticsList : TBaseTransportObject
    {
        public string gameStyle;

        public TSessionStatistics[] items;
    }

    /// <summary>
    /// One statistic of a game session by its name.
    /// </summary>
    [Serializable]
    public class TSessionStatistics : TBaseTransportObject
    {
        public string name;

        public TDecimal value;
    }
}
