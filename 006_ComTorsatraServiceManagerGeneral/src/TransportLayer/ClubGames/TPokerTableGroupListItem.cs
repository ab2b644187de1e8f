using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A row of the poker table group list: a table group's (or boost pool's) settings by name,
    /// game, wallet, stakes and seats, whether they are active and their tags.
    /// </summary>
    [Serializable]
    public class TPokerTableGroupListItem : TIdentifiableTransportObject
    {
        public string name;

        public string gameName;

        public TGuid moneyType;

        public TMoney lowStake;

        public TMoney highStake;

        public int seats;

        public bool active;

        public bool boost;

        public string[] tags;
    }

    /// <summary>
    /// The filter of the poker table group list: table groups or boost pools, a part of the name
    /// and the status (null for both).
    /// </summary>
    [Serializable]
    public class TPokerTableGroupFilter : TBaseFilter
    {
        public bool boost;

        public string name;

        public bool? active;
    }
}
