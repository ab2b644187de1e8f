using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.HalfEquallyHalfByChipsRule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.LowestPrizeRestByChipsRule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TakePrizePoolToHouse;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TicketToAllRule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TournamentState;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.View
{
    /// <summary>
    /// The settings panel of one distribution rule: loads what it needs, and gives the rule's
    /// settings to send.
    /// </summary>
    internal class RuleViewModel : BaseValidateViewModel
    {
        private readonly Func<RuleConfig> createConfig;

        public RuleViewModel(PrizesDistributionRule rule, CanceledTournamentState state, Func<RuleConfig> createConfig)
        {
            Rule = rule;
            State = state;
            this.createConfig = createConfig;
        }

        public PrizesDistributionRule Rule { get; }

        public CanceledTournamentState State { get; }

        /// <summary>
        /// The rules here have no settings to load.
        /// </summary>
        public virtual Task Load()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The rule's settings as they stand; null for a rule that has none.
        /// </summary>
        public RuleConfig CreateConfig()
        {
            return createConfig();
        }
    }

    /// <summary>
    /// Makes the settings panel of a distribution rule.
    /// </summary>
    internal class RuleViewModelFactory
    {
        public RuleViewModel CreateViewModel(PrizesDistributionRule rule, CanceledTournamentState state)
        {
            switch (rule)
            {
                case PrizesDistributionRule.HalfEquallyHalfByChips:
                    return new RuleViewModel(rule, state, () => new HalfEquallyHalfByChipsConfig());
                case PrizesDistributionRule.LowestPrizeRestByChips:
                    return new RuleViewModel(rule, state, () => new LowestPrizeRestByChipsConfig());
                case PrizesDistributionRule.TakePrizePoolToHouse:
                    return new RuleViewModel(rule, state, () => new TakePrizePoolToHouseConfig());
                case PrizesDistributionRule.TicketToAll:
                    return new RuleViewModel(rule, state, () => new TicketToAllConfig());
                case PrizesDistributionRule.ReturnContributions:
                    return new RuleViewModel(rule, state, () => null);
                default:
                    throw new ArgumentOutOfRangeException(nameof(rule));
            }
        }
    }
}
