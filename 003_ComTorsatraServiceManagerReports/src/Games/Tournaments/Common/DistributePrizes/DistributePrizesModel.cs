using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes
{
    /// <summary>
    /// The settings of a distribution rule; the rules that have settings add theirs.
    /// </summary>
    internal abstract class RuleConfig
    {
    }

    /// <summary>
    /// What a rule would pay out, as the server describes it.
    /// </summary>
    internal class RuleParameters
    {
        public RuleParameters(BLTextSources memoText)
        {
            MemoText = memoText;
        }

        public BLTextSources MemoText { get; }
    }

    /// <summary>
    /// Asks what a rule with its settings would pay out for a canceled tournament.
    /// </summary>
    internal class CalculateRuleParametersArgs
    {
        public CalculateRuleParametersArgs(BLBaseGUID tournamentId, PrizesDistributionRule rule, RuleConfig config)
        {
            TournamentId = tournamentId;
            Rule = rule;
            Config = config;
        }

        public BLBaseGUID TournamentId { get; }

        public PrizesDistributionRule Rule { get; }

        public RuleConfig Config { get; }
    }

    /// <summary>
    /// Asks to distribute a canceled tournament's prizes by a rule, and how long the tournament stays
    /// in the lobby afterwards.
    /// </summary>
    internal class DistributePrizesArgs : CalculateRuleParametersArgs
    {
        public DistributePrizesArgs(BLBaseGUID tournamentId, PrizesDistributionRule rule, RuleConfig config, int minutesBeforeHiding, bool showTournamentInLobby)
            : base(tournamentId, rule, config)
        {
            MinutesBeforeHiding = minutesBeforeHiding;
            ShowTournamentInLobby = showTournamentInLobby;
        }

        public int MinutesBeforeHiding { get; }

        public bool ShowTournamentInLobby { get; }
    }

    /// <summary>
    /// How a canceled tournament's prizes were distributed: the rule used.
    /// </summary>
    internal class CanceledTournamentStatusDetails
    {
        public CanceledTournamentStatusDetails(PrizesDistributionRule rule)
        {
            Rule = rule;
        }

        public PrizesDistributionRule Rule { get; }
    }
}
