using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A contest setting on the wire: its report row (name, the server's display name of the setting,
    /// its content's name in the default language; type, status, schedule) and the rest. parameters
    /// is the transport of the contest type's parameters (TCashDropParameters, TTltParameters,
    /// THclParameters, THhbParameters...).
    /// </summary>
    [Serializable]
    public class TContestSetting : TContestSettingsListItem
    {
        public TContestContent[] content;

        public TBaseTransportObject parameters;

        public bool registrationRequired;

        public TGuid gamesFilterRule;

        public TGuid playersFilterRule;

        public bool automaticPrizePayment;

        public TGuid paytableTemplate;

        public TMoney payoutLimit;

        public TMoney convertedTotalPaid;

        public TMoney cashDropJackpotAmount;

        public string[] availableOnFace;

        public bool visibleOnlyByPlayerFilter;

        public bool hiddenContests;

        public int showInactiveContestsPeriod;

        /// <summary>
        /// "HOURS" or "DAYS"; null while finished contests are hidden.
        /// </summary>
        public string showInactiveContestsPeriodType;

        public int priority;

        public TCurrentContest currentContest;

        public bool hasContests;
    }

    /// <summary>
    /// A contest setting's name and description in one language.
    /// </summary>
    [Serializable]
    public class TContestContent : TBaseTransportObject
    {
        public string languageCode;

        public string name;

        public string description;
    }

    /// <summary>
    /// The latest contest of a setting: its stage ("ACTIVE", "READY_TO_PAY", "PAYING",
    /// "COMPLETED") and when it finishes (UTC).
    /// </summary>
    [Serializable]
    public class TCurrentContest : TBaseTransportObject
    {
        public string status;

        public DateTime finishDate;
    }

    /// <summary>
    /// The server's ids of the contest types.
    /// </summary>
    [Serializable]
    public class TContestTypeIds : TBaseTransportObject
    {
        public TGuid cashDrop;

        public TGuid cashDropV2;

        public TGuid lottery;

        public TGuid tlt;

        public TGuid hcl;

        public TGuid scl;

        public TGuid activity;

        public TGuid missionBased;
    }
}
