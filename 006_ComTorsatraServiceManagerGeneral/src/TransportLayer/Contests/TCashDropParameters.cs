using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The parameters of a cash drop (v1) contest on the wire. Times are in milliseconds.
    /// </summary>
    [Serializable]
    public class TCashDropParameters : TBaseTransportObject
    {
        public bool differPayoutByTableStake;

        public bool filterByGeneratedRake;

        public bool filterByNumberOfHands;

        public bool filterByPlayerAccessRule;

        public bool filterByTableAccessRule;

        public TMoney generatedRake;

        public TMoney jackpotFee;

        public TMoney jackpotMaxFee;

        public TMoney jackpotPartOfPot;

        public TGuid jackpotWalletType;

        public int numberOfHands;

        public TGuid payoutDateType;

        public int payoutDayTime;

        public int payoutWeekDay;

        public TGuid tableAccessRule;

        public TPointsMultipliers[] tablesStakeMultipliers;
    }

    /// <summary>
    /// The server's ids of the cash drop payout date rules.
    /// </summary>
    [Serializable]
    public class TCashDropPayoutDateType : TBaseTransportObject
    {
        public TGuid immediate;

        public TGuid nextDay;

        public TGuid nearestWeekday;

        public TGuid manual;
    }
}
