using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A poker table group (or boost pool) as the server keeps it: its id and its settings.
    /// </summary>
    [Serializable]
    public class TPokerTableGroup : TBaseTransportObject
    {
        public TGuid guid;

        public TPokerTableGroupSettings settings;
    }

    /// <summary>
    /// The settings of a poker table group: names per language, game, seats, stakes, buy-in, cap,
    /// timeouts, the tables kept open, access and chat rules, tags and attributes, the options of
    /// Poker games (ante, blinds, jackpot, bomb pots, game specific parameters) and of Chinese poker
    /// games (scoring, royalties, fantasy and its timeouts). Times are in milliseconds.
    /// </summary>
    [Serializable]
    public class TPokerTableGroupSettings : TBaseTransportObject
    {
        public TGuid guid;

        public TGuid shareType;

        public TGuid rakeStructureId;

        public TLanguageValue[] names;

        public TGuid accessRule;

        public bool hideIfPlayerDoesntPassRule;

        public TGuid reconnectionAccessRule;

        public string gameName;

        public int seats;

        public int initialTimeBank;

        public int additionalTimeBank;

        public TMoney minBuyIn;

        public TMoney maxBuyIn;

        public TMoney cap;

        public int minOpenTables;

        public int maxOpenTables;

        public int minAvailableTables;

        public string password;

        public TGuid chatAccessibility;

        public bool active;

        public int maxEntries;

        public string[] tags;

        public TGuid[] attributes;

        public TBombPotSettings bombPotSettings;

        public TMoney pointScore;

        public TGuid scoringType;

        public TGuid royaltyType;

        public TGuid fantasyType;

        public long fantasyTimeout;

        public long firstStreetTimeout;

        public long nextStreetTimeout;

        public int timeToLayoutCards;

        public string jackpotName;

        public int maxEntriesPerPlayer;

        public int actionTimeout;

        public bool anteForAllMixedGames;

        public TGuid jackpotId;

        public TGuid blindPosition;

        public TDecimal allInCashoutFee;

        public TPokerTableSpecificParams specificParams;

        public TMoney ante;

        public TMoney lowStake;

        public TMoney highStake;
    }

    /// <summary>
    /// A text in one language: the language's code and the text.
    /// </summary>
    [Serializable]
    public class TLanguageValue : TBaseTransportObject
    {
        public TLanguageCode language;

        public string value;
    }

    /// <summary>
    /// The limits of bomb pots: the ante in big blinds, and the hands between two bomb pots.
    /// </summary>
    [Serializable]
    public class TBombPotSettings : TBaseTransportObject
    {
        public int maxAnte;

        public int minAnte;

        public int maxPeriod;

        public int minHands;
    }

    /// <summary>
    /// The Seka 21 parameters: the stake each player puts in (the table's ante).
    /// </summary>
    [Serializable]
    public class TSeka21Params : TPokerTableSpecificParams
    {
        public TMoney stake;
    }

    /// <summary>
    /// Adds tags to and removes tags from the poker table groups with the ids; their other tags stay.
    /// </summary>
    [Serializable]
    public class TSetPokerTableGroupTagsArgs : TBaseTransportObject
    {
        public TGuid[] ids;

        public string[] addedTags;

        public string[] removedTags;
    }
}
