using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A row of the poker table history: one table that was opened from a table group's settings
    /// (or by a player, for a private or clan table), with its game, stakes, hands and who made it.
    /// </summary>
    [Serializable]
    public class TPokerTable : TIdentifiableTransportObject
    {
        public string name;

        public TGuid gameType;

        public TGuid moneyType;

        public int seats;

        public TMoney lowStake;

        public TMoney highStake;

        public TMoney ante;

        public bool opened;

        public string[] attributes;

        public int hands;

        public string jackpotName;

        public TDateTime startDate;

        public TDateTime finishDate;

        public bool privateTable;

        public TGuid settingsId;

        public bool settingsActive;

        public TInitiator creator;

        public TInitiator owner;

        public TMoney pot;

        public TMoney rake;
    }

    /// <summary>
    /// The filter of the poker table history: the period, wallets, game types, stakes, names,
    /// attributes, tags, jackpot, hand, a player who sat at the table and the table status; the
    /// clan reports add the owner (clan) and the creator.
    /// </summary>
    [Serializable]
    public class TPokerTableFilter : TCashWalletsRepPeriodFilter
    {
        public TGuid[] gameTypes;

        public bool? highStakes;

        public string tableName;

        public string[] attributes;

        public string[] tags;

        public string jackpotName;

        public string hand;

        public string nickname;

        public string playerLogin;

        public bool? opened;

        public string owner;

        public TGuid[] ownerGuids;

        public string creator;
    }
}
