using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// What a canceled tournament left: its fees and pools, the rules its prizes may be distributed
    /// by, and a memo describing it.
    /// </summary>
    [Serializable]
    public class TCanceledTournamentState : TBaseTransportObject
    {
        public TGuid guid;

        public string caption;

        public TTextSource[] memoText;

        public TGuid[] allowedDistributionRules;

        public int lostStackEntries;

        public TGuid payoutStructureType;

        public TDecimal playersHouseFee;

        public TDecimal playersJpFee;

        public TDecimal playersBountyJpFee;

        public TDecimal playersKoFee;

        public bool prizeZoneIsReached;

        public TDecimal remainingKoPool;

        public TDecimal remainingOverlay;

        public TDecimal totalBountyJpFee;

        public TGuid tourneyType;

        public TGuid walletType;

        public TGuid pocket;

        /// <summary>
        /// Whether the tournament is shown in the lobby; null when not known.
        /// </summary>
        public bool? visibility;
    }

    /// <summary>
    /// The settings of a prize distribution rule; each rule that has settings adds its own.
    /// </summary>
    [Serializable]
    public class TBasePrizeDistributionRuleConfig : TBaseTransportObject
    {
    }

    /// <summary>
    /// Asks to distribute a canceled tournament's prizes by a rule.
    /// </summary>
    [Serializable]
    public class TCanceledTournamentDistributePrizesArgs : TBaseTransportObject
    {
        public TGuid tournamentGuid;

        public TGuid distributionRule;

        public TBasePrizeDistributionRuleConfig config;

        public int minutesBeforeHiding;

        public bool showTournamentInLobby;
    }

    /// <summary>
    /// Asks what a rule would pay out for a canceled tournament.
    /// </summary>
    [Serializable]
    public class TCanceledTournamentCalculateRuleParametersArgs : TBaseTransportObject
    {
        public TGuid tournamentGuid;

        public TGuid distributionRule;

        public TBasePrizeDistributionRuleConfig config;
    }

    /// <summary>
    /// What a rule would pay out, as a memo.
    /// </summary>
    [Serializable]
    public class TPrizeDistributionRuleParameters : TBaseTransportObject
    {
        public TTextSource[] memoText;
    }

    /// <summary>
    /// How a canceled tournament's prizes were distributed: the rule used.
    /// </summary>
    [Serializable]
    public class TBaseCanceledTournamentStatusDetails : TBaseTransportObject
    {
        public TGuid prizeDistributionRule;
    }

    /// <summary>
    /// The prizes were given as tickets to all players: the tournament the tickets are for.
    /// </summary>
    [Serializable]
    public class TTicketToAllStatusDetails : TBaseCanceledTournamentStatusDetails
    {
        public TGuid tournamentId;

        public TGuid tournamentType;
    }

    /// <summary>
    /// The settings of the "half equally, half by chips" rule.
    /// </summary>
    [Serializable]
    public class THalfEquallyHalfByChipsConfig : TBasePrizeDistributionRuleConfig
    {
    }

    /// <summary>
    /// The settings of the "lowest prize, the rest by chips" rule.
    /// </summary>
    [Serializable]
    public class TLowestPrizeRestByChipsConfig : TBasePrizeDistributionRuleConfig
    {
    }

    /// <summary>
    /// The settings of the "take the prize pool to the house" rule.
    /// </summary>
    [Serializable]
    public class TTakePrizePoolToHouseConfig : TBasePrizeDistributionRuleConfig
    {
    }

    /// <summary>
    /// The settings of the "ticket to all" rule.
    /// </summary>
    [Serializable]
    public class TTicketToAllConfig : TBasePrizeDistributionRuleConfig
    {
    }

    /// <summary>
    /// How many minutes a canceled tournament stays in the lobby unless its distribution says otherwise.
    /// </summary>
    [Serializable]
    public class TShowCanceledTournamentsTimeout : TBaseTransportObject
    {
        public int minutes;
    }
}
