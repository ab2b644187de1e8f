using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// The links of a series whose winners now get tickets up to a live tournament: their tickets
    /// count into the live tournament's prize pool, so the user confirms the change before the save.
    /// A stored link that keeps the live tournament it was stored with changes nothing.
    /// </summary>
    internal class TournamentSettingChange
    {
        public TournamentSettingChange(IEnumerable<BLTournamentSeriesLink> links)
        {
            LinksForChange = links
                .Where(link => link.UpTournamentSetting != null && link.UpTournamentSetting.TourneyType == TourneyTypes.Live)
                .Where(link => link.CurrentTournamentSetting.Guid == null || link.UpTournamentSetting != link.StoredUpTournamentSetting)
                .ToList();
        }

        public IReadOnlyList<BLTournamentSeriesLink> LinksForChange { get; }

        public bool HasLinksForChange => LinksForChange.Count > 0;

        /// <summary>
        /// The question naming the live tournaments whose prize pool changes.
        /// </summary>
        public string GetQuestion(OperationType operationType)
        {
            var liveTournaments = string.Join(", ", LinksForChange.Select(link => "'" + link.UpTournamentSetting.Name + "'").Distinct());
            var series = operationType == OperationType.Edit ? "the edited series" : "the new series";
            return "The tickets up of " + series + " will count into the prize pool of the live tournament(s) " + liveTournaments + ".\nDo you want to continue?";
        }

        /// <summary>
        /// True when the user agrees to the prize pool change.
        /// </summary>
        public bool ChangePrizePoolForUpLiveTournament(OperationType operationType)
        {
            return MessageHelper.ShowQuestionMessage(GetQuestion(operationType)) == DialogResult.Yes;
        }
    }
}
