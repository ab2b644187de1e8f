using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A poker windfall (jackpot Sit'n'Go) setting as the server stores it: the game, its speed
    /// (milliseconds), the buy-in, the prize with its windfall jackpot and options, and who may play.
    /// </summary>
    [Serializable]
    public class TPokerWindfallSettings : TIdentifiableTransportObject
    {
        public string name;

        public TGuid status;

        public string gameName;

        public int seats;

        public TGuid blindPosition;

        public long levelLength;

        public long seatingPeriod;

        public TGuid levelsStructureId;

        public TGuid pointsStructureId;

        public TGuid scoringType;

        public TGuid royaltyType;

        public TGuid fantasyType;

        public long actionTimeout;

        public long firstStreetTimeout;

        public long nextStreetTimeout;

        public long fantasyTimeout;

        public long initialTimeBank;

        public long additionalTimeBank;

        public bool flipout;

        public bool allInOrFold;

        /// <summary>
        /// Null when the bomb pot option is off.
        /// </summary>
        public TBombPotSettings bombPotSettings;

        public TGuid walletType;

        public TGuid pocket;

        public TDecimal buyIn;

        public TDecimal fee;

        public TDecimal jackpotFee;

        public TDecimal bountyJackpotFee;

        public TDecimal chipsPerPlayer;

        public int maxEntriesPerPlayer;

        public bool allowCash;

        public bool allowTournamentMoney;

        public bool allowCompPoints;

        public bool allowTournamentTickets;

        public int ticketsUnregPolicy;

        public TGuid payoutTableId;

        public TGuid windfallJackpotId;

        public TDecimal windfallJackpotAmount;

        public TGuid jackpotId;

        public TGuid bountyJackpotId;

        public TDealMakingSettings dealMakingSettings;

        /// <summary>
        /// Null when recent winners are not shown.
        /// </summary>
        public int? showRecentWinnersMinMultiplier;

        public TGuid chatAccessibility;

        public TGuid accessRule;

        public TGuid reconnectionAccessRule;

        public bool hideTournament;
    }

    /// <summary>
    /// Deal making in a tournament: whether allowed, the deal types, the two timeouts and the
    /// minimum prize pool to buy-in ratio (0 for no limit).
    /// </summary>
    [Serializable]
    public class TDealMakingSettings : TBaseTransportObject
    {
        public bool enabled;

        public bool icm;

        public bool equal;

        public bool byPlaces;

        public int makeDealTimeoutMinutes;

        public int proposedDealTimeoutSeconds;

        public TDecimal minPrizePoolBuyInRatio;
    }

    /// <summary>
    /// The request of the poker windfall settings list: a name mask and the chosen statuses
    /// (none: all).
    /// </summary>
    [Serializable]
    public class TPokerWindfallSettingsFilter : TSitNGoSettingsFilter
    {
    }
}
