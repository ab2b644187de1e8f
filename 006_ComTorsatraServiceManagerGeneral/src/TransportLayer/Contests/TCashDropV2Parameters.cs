using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The parameters of a cash drop V2 contest on the wire.
    /// </summary>
    [Serializable]
    public class TCashDropV2Parameters : TBaseTransportObject
    {
        public TMoney generatedRake;

        public int prizeDropsNumber;

        public TAbstractCashDropPrizes prizeSettings;

        public int? rakedHands;

        public bool closeAfterLastDrop;
    }

    /// <summary>
    /// The base of the cash drop V2 prize settings; prizeTypes names the kind.
    /// </summary>
    [Serializable]
    public abstract class TAbstractCashDropPrizes : TBaseTransportObject
    {
        public TGuid prizeTypes;
    }

    /// <summary>
    /// A jackpot prize: a fee from each pot up to a maximum feeds the jackpot.
    /// </summary>
    [Serializable]
    public class TCashDropJackpotPrizes : TAbstractCashDropPrizes
    {
        public TDecimal jackpotAmount;

        public TDecimal jackpotFee;

        public TDecimal jackpotMaxFee;

        public TDecimal jackpotPartOfPot;

        public TGuid jackpotWalletType;

        public TPointsMultipliers[] multipliers;
    }

    /// <summary>
    /// A fixed prize pool.
    /// </summary>
    [Serializable]
    public class TCashDropPrizePoolPrizes : TAbstractCashDropPrizes
    {
        public TMoney prizePool;

        public TPointsMultipliers[] multipliers;
    }

    /// <summary>
    /// A bonus prize for all stakes: one bonus setting, paid at most maxPrizes times.
    /// </summary>
    [Serializable]
    public class TCashDropBonusesPrizes : TAbstractCashDropPrizes
    {
        public int? maxPrizes;

        public TBaseBonusSetting prize;
    }

    /// <summary>
    /// Bonus prizes that differ by stakes: a tab of threshold rows per wallet.
    /// </summary>
    [Serializable]
    public class TCashDropBonusesDifferByStakesPrizes : TAbstractCashDropPrizes
    {
        public TCashDropBonusTab[] tabs;
    }

    /// <summary>
    /// The bonus rows of one wallet.
    /// </summary>
    [Serializable]
    public class TCashDropBonusTab : TBaseTransportObject
    {
        public TGuid walletId;

        public TCashDropBonusTabRow[] rows;
    }

    /// <summary>
    /// One bonus row: the stake threshold, the bonus setting and the optional maximum of prizes.
    /// </summary>
    [Serializable]
    public class TCashDropBonusTabRow : TBaseTransportObject
    {
        public TDecimal threshold;

        public TBaseBonusSetting prize;

        public int? maxPrizes;
    }

    /// <summary>
    /// A cash drop prize shown in the contest paytable list: its kind, amount and whether a jackpot
    /// is running.
    /// </summary>
    [Serializable]
    public class TCashDropPaytable : TBaseTransportObject
    {
        public TGuid prizeType;

        public TMoney amount;

        public bool activeJackpot;
    }

    /// <summary>
    /// The server's ids of the cash drop V2 prize kinds.
    /// </summary>
    [Serializable]
    public class TCashDropPrizeTypeIds : TBaseTransportObject
    {
        public TGuid bonuses;

        public TGuid bonusesDifferByStakes;

        public TGuid jackpot;

        public TGuid jackpotDifferByStakes;

        public TGuid prizePool;

        public TGuid prizePoolDifferByStakes;
    }
}
