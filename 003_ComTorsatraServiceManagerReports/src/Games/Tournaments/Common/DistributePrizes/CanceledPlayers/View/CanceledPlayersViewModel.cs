/*
 * View model that, once Load is awaited, asks the canceled-tournament repository what the chosen
 * prize distribution rule with its config would pay, and exposes the result as formatted HTML next
 * to the tournament and rule names. The constructor only stores its inputs and looks up the rule's
 * display name; nothing is fetched until Load runs.
 */
using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.TextSources;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.CanceledPlayers.View
{
    /// <summary>
    /// Shows what a rule with its settings would pay out to the players of a canceled tournament.
    /// </summary>
    internal class CanceledPlayersViewModel : BaseLoadingViewModel, IAsyncLoadViewModel
    {
        private readonly CanceledTournamentRepository repository;
        private readonly BLBaseGUID tournamentId;
        private readonly PrizesDistributionRule rule;
        private readonly RuleConfig config;
        private string payoutsHtml;

        public CanceledPlayersViewModel(string tournamentName, CanceledTournamentRepository repository, BLBaseGUID tournamentId,
            PrizesDistributionRule rule, RuleConfig config, DistributePrizesData data)
        {
            TournamentName = tournamentName;
            this.repository = repository;
            this.tournamentId = tournamentId;
            this.rule = rule;
            this.config = config;
            RuleName = data.RuleNames[rule];
        }

        public string TournamentName { get; }

        public string RuleName { get; }

        public string PayoutsHtml
        {
            get => payoutsHtml;
            private set => SetPropertyValue(ref payoutsHtml, value);
        }

        public async Task Load()
        {
            // IsLoading stays true for the whole request, covering both the repository call and
            // the formatting of its memo text.
            IsLoading = true;
            try
            {
                var result = await repository.CalculateRuleParameters(new CalculateRuleParametersArgs(tournamentId, rule, config));
                // When the result is not loaded, PayoutsHtml keeps its earlier value, which is
                // null on the first load.
                if (result.IsLoaded)
                {
                    PayoutsHtml = TextSourceFormatter.Format(result.Value.MemoText);
                }
            }
            catch (Exception ex)
            {
                MessageHelper.ProcessError(ex);
            }

            // Because the catch handles the error instead of rethrowing, this line runs on success
            // and on failure alike, so the loading flag is cleared either way.
            IsLoading = false;
        }
    }
}
