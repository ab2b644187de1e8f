using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A jackpot as the server stores it: its name, type, wallet, amounts and the settings of its kind.
    /// </summary>
    [Serializable]
    public class TJackpot : TIdentifiableTransportObject
    {
        public string name;

        public TGuid jackpotType;

        public TGuid moneyType;

        public TMoney initialAmount;

        /// <summary>
        /// Null leaves the current amount as it is.
        /// </summary>
        public TMoney currentAmount;

        public TAbstractJackpotSettings[] settings;
    }

    /// <summary>
    /// The base of the settings of one kind of jackpot.
    /// </summary>
    [Serializable]
    public abstract class TAbstractJackpotSettings : TBaseTransportObject
    {
    }

    /// <summary>
    /// One row of the jackpot list: the jackpot and its money totals over the filtered period.
    /// </summary>
    [Serializable]
    public class TJackpotListItem : TIdentifiableTransportObject
    {
        public string name;

        public string face;

        public TGuid jackpotType;

        public TGuid moneyType;

        public TGuid status;

        public TMoney currentAmount;

        public TMoney openingBalance;

        public TMoney closingBalance;

        public TMoney adjustments;

        public TMoney fees;

        public TMoney winnings;

        public TMoney houseRevenue;

        public TMoney totalTurnover;
    }

    /// <summary>
    /// The jackpot list's filter.
    /// </summary>
    [Serializable]
    public class TJackpotsListFilter : TBaseFilter
    {
        public string name;

        public TGuid[] wallets;

        public TGuid[] jackpotTypes;

        public TGuid[] statuses;

        public string[] faceNames;

        public TDateTimeRange reportingPeriod;
    }

    /// <summary>
    /// The filter of the jackpot name list; a null field does not narrow the list.
    /// </summary>
    [Serializable]
    public class TJackpotNameListFilter : TBaseTransportObject
    {
        public TGuid guid;

        public bool? cashWallet;

        public TGuid[] bbjGameTypes;

        public TGuid[] jackpotTypes;

        public TGuid[] statuses;
    }

    /// <summary>
    /// A jackpot name list item with its status and type.
    /// </summary>
    [Serializable]
    public class TJackpotItem : TEntityItem
    {
        public TGuid status;

        public TGuid type;
    }

    /// <summary>
    /// A bounty jackpot name list item: whether its prizes go by buy-in.
    /// </summary>
    [Serializable]
    public class TBountyJackpotItem : TEntityItem
    {
        public bool prizesByBuyIn;
    }

    /// <summary>
    /// The arguments of SET_JACKPOT: the jackpot and the operator's comment.
    /// </summary>
    [Serializable]
    public class TSetJackpotArgs : TBaseTransportObject
    {
        public TJackpot jackpot;

        public string comment;
    }

    /// <summary>
    /// The arguments of SET_GOLD_JACKPOT_ADJUSTMENT.
    /// </summary>
    [Serializable]
    public class TSetGoldJackpotAdjustmentArgs : TBaseTransportObject
    {
        public TGuid guid;

        public TMoney amount;

        public string comment;
    }

    /// <summary>
    /// The arguments of ANALYZE_JACKPOT_USAGES_IN_TOURNAMENTS.
    /// </summary>
    [Serializable]
    public class TAnalyzeJackpotUsagesInTournamentsArgs : TBaseTransportObject
    {
        public TGuid jackpotGuid;
    }

    /// <summary>
    /// The tournament types whose settings use a jackpot.
    /// </summary>
    [Serializable]
    public class TJackpotUsagesInTournaments : TBaseTransportObject
    {
        public TGuid[] tournamentTypes;
    }

    /// <summary>
    /// The owner of a casino jackpot.
    /// </summary>
    [Serializable]
    public class TGameOwner : TBaseTransportObject
    {
        public string name;

        public TGuid type;
    }

    /// <summary>
    /// The settings of a casino (slot) jackpot.
    /// </summary>
    [Serializable]
    public class TCasinoJackpotSettings : TAbstractJackpotSettings
    {
        public double percent;

        public bool? simulated;

        public TMoney simulatedAmount;

        public TDecimal singleIncreaseByBots;

        public int? botPeriodSeconds;

        public TGameOwner owner;

        public int number;

        public TMoney lowerBoundForBotToHitJackpot;

        public TMoney upperBoundForBotToHitJackpot;
    }

    /// <summary>
    /// The settings of a contest jackpot, read only.
    /// </summary>
    [Serializable]
    public class TContestJackpotSettings : TAbstractJackpotSettings
    {
        public TMoney fee;

        public TMoney maxFee;

        public TMoney potPart;

        public TGuid contestScheduleType;

        public TGuid contestSettingsId;
    }

    /// <summary>
    /// The settings of a gold jackpot.
    /// </summary>
    [Serializable]
    public class TGoldJackpotSettings : TAbstractJackpotSettings
    {
        public string face;

        public TGuid status;

        public string creatorName;

        public DateTime? date;

        public bool? enable;

        public TGoldJackpotGameTypeSetting[] gameTypeSettings;

        public TMoney initialAmount;

        public double percent;

        public TMoney targetAmount;
    }

    /// <summary>
    /// A gold jackpot's settings for one game.
    /// </summary>
    [Serializable]
    public class TGoldJackpotGameTypeSetting : TBaseTransportObject
    {
        public int countRun;

        public double currentOdds;

        public TGuid gameId;

        public double maxDeviancePercent;

        public TTargetOdds[] targetOdds;

        public TMoney totalRevenue;
    }

    /// <summary>
    /// The odds a gold jackpot aims at for one target.
    /// </summary>
    [Serializable]
    public class TTargetOdds : TBaseTransportObject
    {
        public double odds;

        public string specificTargetName;
    }

    /// <summary>
    /// The settings of a windfall jackpot: the poker windfall settings it belongs to.
    /// </summary>
    [Serializable]
    public class TWindfallJackpotSettings : TAbstractJackpotSettings
    {
        public TGuid windfallSettingsId;

        public TGuid windfallStatus;
    }

    /// <summary>
    /// The settings of a bad-beat jackpot.
    /// </summary>
    [Serializable]
    public class TBadBeatJackpotSettings : TAbstractJackpotSettings
    {
        public TMoney potPart;

        public TMoney feePerPotPart;

        public TMoney maxFee;

        public TGuid gameType;

        public int minActivePlayers;

        public TMoney minRake;

        public TGuid minCombination;

        public bool pocketCardsInTop3ofFullHouse;

        public double badBeatHandPercent;

        public double winnerHandPercent;

        public double restPlayersPercent;

        public double otherBbjTablePlayersPercent;

        public double houseRevenuePercent;

        public bool differPayoutsByTableStake;

        public TBadBeatJackpotPayoutByTableStake[] payoutsByTableStakes;
    }

    /// <summary>
    /// A bad-beat jackpot's payout percents by table stake in one wallet.
    /// </summary>
    [Serializable]
    public class TBadBeatJackpotPayoutByTableStake : TBaseTransportObject
    {
        public TGuid walletType;

        public TBadBeatJackpotPayoutPercent[] percents;
    }

    /// <summary>
    /// The percent paid from a minimal high stake on.
    /// </summary>
    [Serializable]
    public class TBadBeatJackpotPayoutPercent : TBaseTransportObject
    {
        public TDecimal minHighStake;

        public TDecimal percentToPay;
    }

    /// <summary>
    /// The card combinations a bad-beat jackpot of one game type may require.
    /// </summary>
    [Serializable]
    public class TBadBeatMinCombinationConfig : TBaseTransportObject
    {
        public TGuid gameType;

        public TCombination[] combinations;
    }

    /// <summary>
    /// The settings of a tournament jackpot.
    /// </summary>
    [Serializable]
    public class TTournamentJackpotSettings : TAbstractJackpotSettings
    {
        public TDecimal chanceToWinJackpotPercent;

        public TTournamentJackpotWalletPayoutSettings[] payoutSettings;

        public TTournamentJackpotPoolDistribution[] poolDistribution;
    }

    /// <summary>
    /// A tournament jackpot's pay percents by buy-in cost in one wallet.
    /// </summary>
    [Serializable]
    public class TTournamentJackpotWalletPayoutSettings : TBaseTransportObject
    {
        public TGuid wallet;

        public TDecimal[] buyInCosts;

        public TDecimal[] payPercents;
    }

    /// <summary>
    /// The prize pool percents of the first three places from a number of seats on.
    /// </summary>
    [Serializable]
    public class TTournamentJackpotPoolDistribution : TBaseTransportObject
    {
        public int seats;

        public TDecimal[] percents;
    }

    /// <summary>
    /// The settings of a bounty jackpot.
    /// </summary>
    [Serializable]
    public class TBountyJackpotSettings : TAbstractJackpotSettings
    {
        public string bannerColor;

        public TStorageFile icon;

        public int? minTierForWinnersList;

        public TBjpWinnerFrame[] winnerFrames;

        public TDecimal chanceToWinJackpotPercent;

        public TBountyJackpotPrize[] prizes;

        public bool prizesByBuyIn;

        public TBountyJackpotPrizeByBuyIn[] prizesByBuyInSettings;

        public TBountyJackpotBuyinsSettings[] buyinsSettings;

        public bool differPayoutByBuyinCost;
    }

    /// <summary>
    /// A bounty prize as a percent of the jackpot, with its probability.
    /// </summary>
    [Serializable]
    public class TBountyJackpotPrize : TBaseTransportObject
    {
        public TDecimal percent;

        public TDecimal probability;
    }

    /// <summary>
    /// A bounty prize as a multiplier of the buy-in, with its probability.
    /// </summary>
    [Serializable]
    public class TBountyJackpotPrizeByBuyIn : TBaseTransportObject
    {
        public TDecimal multiplier;

        public TDecimal probability;
    }

    /// <summary>
    /// A bounty jackpot's payout percents by buy-in cost in one wallet.
    /// </summary>
    [Serializable]
    public class TBountyJackpotBuyinsSettings : TBaseTransportObject
    {
        public TGuid wallet;

        public TDecimal[] costs;

        public TDecimal[] payoutPercents;
    }

    /// <summary>
    /// The frame shown around a winner of a tier.
    /// </summary>
    [Serializable]
    public class TBjpWinnerFrame : TBaseTransportObject
    {
        public int tier;

        public TStorageFile image;
    }

    /// <summary>
    /// A file kept by the server: the id of a stored file, or the bytes of a new one.
    /// </summary>
    [Serializable]
    public class TStorageFile : TBaseTransportObject
    {
        public TGuid guid;

        public byte[] bytes;
    }

    /// <summary>
    /// The defaults of a new bounty jackpot's appearance; sizes and coordinates as "WxH".
    /// </summary>
    [Serializable]
    public class TDefaultBjpSettings : TBaseTransportObject
    {
        public string bannerColor;

        public TStorageFile icon;

        public string iconSize;

        public TStorageFile smBannerPreviewBase;

        public TStorageFile smBannerPreviewColor;

        public string smBannerPreviewIconCoordinates;

        public string smBannerPreviewIconSize;

        public TStorageFile winnerFrame1;

        public TStorageFile winnerFrame2;
    }
}
