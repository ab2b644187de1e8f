using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The filter of the casino game session history.
    /// </summary>
    [Serializable]
    public class TGameSessionFilter : TBaseFilter
    {
        public TGuid[] availabilityTypes;

        public string machineNameMask;

        public TGuid[] players;

        public TDateTimeRange datePeriod;

        public TDateTimeRange finishDatePeriod;

        public string[] gameNames;

        public string roomName;

        public TGuid gameSessionId;

        public string ipAddress;

        public TGuid[] loginDeviceIds;

        public TGuid[] clients;

        public TGuid[] operatingSystems;

        public TMoney[] coinValues;

        public string comment;

        public string[] faceNames;

        public THistoryGamerLogin login;

        public THistoryGamerNickname nickname;

        public THistoryGamerShortId shortId;
    }

    /// <summary>
    /// A history filter's condition on the players' logins.
    /// </summary>
    [Serializable]
    public class THistoryGamerLogin : TUploadFilterValues<string>
    {
    }

    /// <summary>
    /// A history filter's condition on the players' nicknames.
    /// </summary>
    [Serializable]
    public class THistoryGamerNickname : TUploadFilterValues<string>
    {
    }

    /// <summary>
    /// A history filter's condition on the players' short ids.
    /// </summary>
    [Serializable]
    public class THistoryGamerShortId : TUploadFilterValues<int?>
    {
    }

    /// <summary>
    /// One casino game session of a player.
    /// </summary>
    [Serializable]
    public class TPlayerGameSession : TIdentifiableTransportObject
    {
        public DateTime? startDate;

        public DateTime? endDate;

        public string face;

        public TGuid availabilityType;

        public string gameName;

        public TGuid wallet;

        public string gameTable;

        public string roomName;

        public int roundsCount;

        public int? playerShortId;

        public string playerLogin;

        public string playerNickname;

        public TMoney initialBalance;

        public TMoney buyIn;

        public TMoney bets;

        public TMoney payouts;

        public TDecimal payout;

        public TMoney closingBalance;

        public TMoney gainLossAmount;

        public TDecimal gainLossPercent;

        public TMoney jackpotFee;

        public TDecimal comppoints;

        public string comment;

        public string[] ipAddresses;

        public TGuid[] loginDeviceIds;

        public TGuid[] clients;

        public TGuid[] operatingSystems;

        public bool showRoundsHistory;
    }

    /// <summary>
    /// A slot machine session of a simulator strategy or a bot.
    /// </summary>
    [Serializable]
    public class TBotSlotMachineSession : TIdentifiableTransportObject
    {
        public string gameName;

        public TGuid gameSessionId;

        public bool showRoundsHistory;
    }

    /// <summary>
    /// The filter of the slot machine sessions of the simulator strategies, or else of the bots:
    /// those whose game name contains the given text (all when none is given).
    /// </summary>
    [Serializable]
    public class TBotSlotMachineSessionFilter : TBaseFilter
    {
        public bool strategies;

        public string gameName;
    }

    /// <summary>
    /// A remote system (game aggregator) by its id and name.
    /// </summary>
    [Serializable]
    public class TRemoteSystem : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        /// <summary>
        /// The site (face) the remote system serves.
        /// </summary>
        public string face;
    }

    /// <summary>
    /// An activity of a player in a remote system, recorded by an operator.
    /// </summary>
    [Serializable]
    public class TRemoteActivityHistory : TBaseTransportObject
    {
        public TRemoteSystem system;

        public TGuid activity;

        public TPlayer player;

        public TGuid wallet;

        public TMoney amount;

        public TMoney bets;

        public TMoney bonusBets;

        public TMoney wins;

        public TMoney houseRevenue;

        public string comment;
    }

    /// <summary>
    /// A slot pool's reservation and timeout settings; times in milliseconds.
    /// </summary>
    [Serializable]
    public class TSlotPoolTimeoutsSettings : TBaseTransportObject
    {
        public TGuid guid;

        public int maxOccupiedAndReserved;

        public int maxMachinesInWaitingList;

        public bool nightReserveEnabled;

        public long nightReserveFrom;

        public long nightReserveTo;

        public long prolongReservationDuration;

        public long takeMachineTimeout;

        public long inactivityTimeout;

        public long zeroBalanceTimeout;

        public bool slowPlayTimeoutEnabled;

        public int slowPlayMinSpins;

        public long slowPlayTimeout;

        public long slowPlayTimeBeforeWarning;

        public TSlotReservationDuration[] durations;
    }

    /// <summary>
    /// How long a machine stays reserved for a player who played from a number of spins on.
    /// </summary>
    [Serializable]
    public class TSlotReservationDuration : TBaseTransportObject
    {
        public int minSpins;

        public int? maxSpins;

        public long duration;
    }

    /// <summary>
    /// A chat advertisement.
    /// </summary>
    [Serializable]
    public class TAdvertisement : TIdentifiableTransportObject
    {
        public string text;

        public string url;

        public string[] faces;

        public bool enabled;

        public byte[] image;

        public byte[] previewImage;

        /// <summary>
        /// Whether the images are sent; false keeps the stored ones.
        /// </summary>
        public bool imagesChanged;
    }

    /// <summary>
    /// An advertisement's stored images.
    /// </summary>
    [Serializable]
    public class TAdvertisementImages : TIdentifiableTransportObject
    {
        public byte[] image;

        public byte[] previewImage;
    }

    /// <summary>
    /// The arguments of SET_ADVERTISEMENTS: the whole list as it is to be kept.
    /// </summary>
    [Serializable]
    public class TSetAdvertisementArgs : TBaseTransportObject
    {
        public TAdvertisement[] advertisements;
    }

    /// <summary>
    /// The settings of a remote (aggregator) game or an external game.
    /// </summary>
    [Serializable]
    public class TRemoteGameSettings : TIdentifiableTransportObject
    {
        public string gameName;

        public TGuid remoteSystem;

        public TGuid remoteGameType;

        public TGuid wallet;

        public string externalGameId;

        public bool enable;

        /// <summary>
        /// Null keeps the stored image.
        /// </summary>
        public byte[] image;

        /// <summary>
        /// A casino game's player options; null for another game, or to keep the stored ones.
        /// </summary>
        public TCasinoGameParameters casinoParameters;
    }

    /// <summary>
    /// A casino game's player options in its wallet; an option the game lacks is null. The
    /// payout percents the game can be set to are the server's.
    /// </summary>
    [Serializable]
    public class TCasinoGameParameters : TBaseTransportObject
    {
        public int? payoutPercent;

        public int[] availablePayoutPercents;

        public int? minimumReelSpinTime;

        public bool? doubleUp;

        public TCasinoAutoplayParameters autoplay;
    }

    /// <summary>
    /// A casino game's autoplay: whether it is on, the spin counts and the limits a player chooses from.
    /// </summary>
    [Serializable]
    public class TCasinoAutoplayParameters : TBaseTransportObject
    {
        public bool enabled;

        public int[] maximumSpins;

        public TCasinoAutoplayLimit totalLossLimits;

        public TCasinoAutoplayLimit singleWinLimits;
    }

    /// <summary>
    /// The amounts an autoplay limit is chosen from, and whether a player must choose one.
    /// </summary>
    [Serializable]
    public class TCasinoAutoplayLimit : TBaseTransportObject
    {
        public TDecimal[] values;

        public bool required;
    }

    /// <summary>
    /// The base of a game's math settings.
    /// </summary>
    [Serializable]
    public abstract class TAbstractGameMath : TBaseTransportObject
    {
        public double payoutPercent;

        public bool usePayoutPercent;

        public bool supportsNaturalGame;

        public bool supportsPayoutPercent;

        public bool supportsComfortablePlay;
    }

    /// <summary>
    /// A casino game's math: the payout percents it allows.
    /// </summary>
    [Serializable]
    public class TCasinoGameMath : TAbstractGameMath
    {
        public double[] allowedPayoutPercents;
    }

    /// <summary>
    /// A game's autocontrol bank.
    /// </summary>
    [Serializable]
    public class TAutocontrol : TBaseTransportObject
    {
        public TMoney bankAvailableAmount;

        public TMoney bankReservedAmount;

        public bool controlled;
    }

    /// <summary>
    /// A game's comfortable play: the longest chain of losses.
    /// </summary>
    [Serializable]
    public class TComfortablePlay : TBaseTransportObject
    {
        public int maxLossChain;
    }

    /// <summary>
    /// A game's casino jackpots and the part of the bets they take.
    /// </summary>
    [Serializable]
    public class TJackpots : TBaseTransportObject
    {
        public TJackpot[] jackpots;

        public double jackpotsPercent;
    }

    /// <summary>
    /// The base of a game's parameters wizard.
    /// </summary>
    [Serializable]
    public abstract class TAbstractGameParametersWizard : TBaseTransportObject
    {
        public TAbstractGameMath gameMath;

        public TAutocontrol autocontrol;

        public TJackpots jackpots;

        public TComfortablePlay comfortablePlay;
    }

    /// <summary>
    /// A game's parameters wizard with its additional table settings.
    /// </summary>
    [Serializable]
    public class TGameParametersWizard : TAbstractGameParametersWizard
    {
        public TAdditionalGameTableSettings additionalGameTableSettings;
    }

    /// <summary>
    /// The base of a game's additional table settings.
    /// </summary>
    [Serializable]
    public abstract class TAdditionalGameTableSettings : TBaseTransportObject
    {
    }

    /// <summary>
    /// Which parts of a game's parameters wizard may be edited.
    /// </summary>
    [Serializable]
    public class TGameParametersWizardConfig : TBaseTransportObject
    {
        public string gameName;

        public TGuid guiVariantGuid;

        public bool autocontrolEditable;

        public bool coinValueEditable;

        public bool comfortPlayEditable;

        public bool gameMathEditable;

        public bool jackpotsEditable;
    }
}
