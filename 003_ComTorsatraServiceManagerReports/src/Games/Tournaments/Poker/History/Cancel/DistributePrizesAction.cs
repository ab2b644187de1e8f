using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.History;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Cancel
{
    /// <summary>
    /// Row action of the tournament players: distributes the prizes of the row's tournament once it
    /// was canceled after its start.
    /// </summary>
    internal class DistributePrizesAction : SingleSelectionAction
    {
        public override string GetCaption() => "Distribute prizes";

        protected override bool CheckState(BLBase selectedObject) =>
            ((BLBaseTournamentPlayers)selectedObject).TournamentStatus == TournamentStatus.CanceledAfter;

        protected override void Execute(BLBase selectedObject)
        {
            var player = (BLBaseTournamentPlayers)selectedObject;
            new DistributePrizesWindow(CreateViewModel(player.ContextId, player.Server)).Show();
        }

        /// <summary>
        /// The distribution screen of the tournament, loaded by its window; a row tells no setting of
        /// the tournament, so none is offered to open.
        /// </summary>
        public static DistributePrizesViewModel CreateViewModel(BLBaseGUID tournamentId, IServer server)
        {
            return new DistributePrizesViewModel(tournamentId, new CanceledTournamentRepository(server), new TournamentRepository(server), CreateData(server),
                new RuleViewModelFactory(), () => { }, false);
        }

        /// <summary>
        /// The names the distribution screen and its payouts preview show, from the server's session data.
        /// </summary>
        public static DistributePrizesData CreateData(IServer server)
        {
            var context = new SessionContext(server);
            var tourneyTypes = new TourneyTypeEnumConverter(context.Constants.TourneyTypes);
            return new DistributePrizesData
            {
                TournamentTypeNames = new Dictionary<TourneyTypes, string>
                {
                    [TourneyTypes.Regular] = "Tournament",
                    [TourneyTypes.SitAndGo] = "Sit'n'Go",
                    [TourneyTypes.Live] = "Live tournament",
                    [TourneyTypes.Windfall] = "Windfall"
                }.ToDictionary(pair => tourneyTypes.CreateId(pair.Key), pair => pair.Value),
                TournamentTypes = context.Constants.TourneyTypes,
                FormatProvider = context.ServerFormatProvider,
                RuleNames = new PrizesDistributionRuleEnumConverter(context.Constants.PrizesDistributionRules)
                    .ConvertDictionary(context.Dictionaries.GetDictionary("DYID_PRIZES_DISTRIBUTION_RULE")),
                WebDocPageUrl = context.WebDocPageUrl
            };
        }
    }
}
