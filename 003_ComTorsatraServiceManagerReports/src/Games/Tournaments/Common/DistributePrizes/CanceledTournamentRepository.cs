using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TournamentState.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.Transport;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes
{
    /// <summary>
    /// Reads what a canceled tournament left, and distributes its prizes by a rule.
    /// </summary>
    internal class CanceledTournamentRepository : BaseRepository
    {
        public CanceledTournamentRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The state of the canceled tournament; its object is a CanceledTournamentState.
        /// </summary>
        public async Task<AsyncCallEventArgs> GetState(BLBaseGUID tournamentId)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_CANCELED_TOURNAMENT_STATE, server,
                new object[] { tournamentId }, typeof(CanceledTournamentStateTransportConverter));
            return result.SelectObjects(converter => ((CanceledTournamentStateTransportConverter)converter).TournamentState);
        }

        /// <summary>
        /// What the rule with its settings would pay out; not loaded when the server refused.
        /// </summary>
        public async Task<CallResult<RuleParameters>> CalculateRuleParameters(CalculateRuleParametersArgs args)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.CALCULATE_PRIZE_DISTRIBUTION_RULE_PARAMETERS, server,
                new object[] { args.CreateTransport(server) }, typeof(RuleParametersTransportConverter));
            if (!result.IsLoaded || !result.Objects.Any())
            {
                return CallResult<RuleParameters>.Empty;
            }

            return new CallResult<RuleParameters>(((RuleParametersTransportConverter)result.Objects.Single()).Parameters);
        }

        /// <summary>
        /// Distributes the prizes; loaded when the server did it.
        /// </summary>
        public Task<AsyncCallEventArgs> DistributePrizes(DistributePrizesArgs args)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.DISTRIBUTE_CANCELED_TOURNAMENT_PRIZES, server,
                new object[] { args.CreateTransport(server) });
        }
    }
}
