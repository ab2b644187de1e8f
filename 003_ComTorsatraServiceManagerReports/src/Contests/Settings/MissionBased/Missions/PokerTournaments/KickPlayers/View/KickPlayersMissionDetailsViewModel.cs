/*
 * Edits a kick-players mission in the details form; the base class handles the tournaments filter
 * rule, and this class mirrors the mission's Kickouts and InSingleEvent values into bindable
 * properties. SetMission copies mission values into the properties after the base call, and
 * SaveMission writes them back the same way. CreateMission builds a new mission from the names and
 * the current Kickouts, and validation flags a Kickouts of zero.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.KickPlayers.View
{
    // ReSharper disable once ClassCanBeSealed.Global
    internal class KickPlayersMissionDetailsViewModel : PokerTournamentsMissionDetailsViewModel<KickPlayersMission>
    {
        private int kickouts;
        private bool singleEvent;

        public KickPlayersMissionDetailsViewModel(AccessRuleSingleSelectionViewModel tournamentsAccessRuleViewModel) : base(tournamentsAccessRuleViewModel)
        {
        }

        public int Kickouts
        {
            get => kickouts;
            set => SetPropertyValue(ref kickouts, value);
        }

        public bool SingleEvent
        {
            get => singleEvent;
            set => SetPropertyValue(ref singleEvent, value);
        }

        public override WebDocPage WebDocPage => WebDocPages.DOCS_URL_CONTESTS_MB_KICK_PLAYERS_START;

        protected override KickPlayersMission CreateMission(IReadOnlyList<Name.MissionName> names)
        {
            // SingleEvent is not passed to the constructor; only SaveMission writes it to a
            // mission.
            return new KickPlayersMission(names, Kickouts);
        }

        protected override void SetMission(KickPlayersMission mission)
        {
            base.SetMission(mission);
            Kickouts = mission.Kickouts;
            SingleEvent = mission.InSingleEvent;
        }

        protected override void SaveMission(KickPlayersMission mission)
        {
            base.SaveMission(mission);
            mission.Kickouts = Kickouts;
            mission.InSingleEvent = SingleEvent;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only exactly zero is flagged, so a negative Kickouts passes this check; any other
            // property name yields no errors.
            if (propertyName == nameof(Kickouts) && Kickouts == 0)
            {
                yield return new ValidationError(Properties.Resources.VALUE_MUST_BE_POSITIVE, false);
            }
        }
    }
}
