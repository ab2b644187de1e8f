/*
 * Creates, by mission type, the editor of a mission's type-specific settings that MissionViewModel
 * shows, and lists the types offered for new missions. The server, session data and dictionaries
 * given at construction are passed on to the editors that need them. Every editor gets its own
 * access rule choice from CreateRulesViewModel, so no two editors share selection state.
 * MissionTypes and Create must stay in step, because a type that is listed but not handled in
 * Create throws when it is chosen.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardsCombination.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.AccumulateWinnings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.PlayHands.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.WinHandsAgainstCombination.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.KickPlayers.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View
{
    /// <summary>
    /// Builds the editor of a mission type's own settings, each with its own access rule choices.
    /// Only the types listed in MissionTypes have an editor.
    /// </summary>
    internal class MissionDetailsViewModelsFactory
    {
        /// <summary>
        /// Used only to build the access rule navigation for each rules choice.
        /// </summary>
        private readonly IServer server;
        /// <summary>
        /// Passed on to the win-hands, play-tournaments and accumulate-winnings editors.
        /// </summary>
        private readonly BLSessionData sessionData;
        private readonly ServerDictionaries serverDictionaries;

        public MissionDetailsViewModelsFactory(IServer server, BLSessionData sessionData, ServerDictionaries serverDictionaries)
        {
            this.server = server;
            this.sessionData = sessionData;
            this.serverDictionaries = serverDictionaries;
        }

        /// <summary>
        /// The mission types a mission can be created as, with their names.
        /// </summary>
        public IReadOnlyDictionary<MissionType, string> MissionTypes { get; } = new Dictionary<MissionType, string>
        {
            [MissionType.PlayHands] = "Play hands",
            [MissionType.WinHandsAgainstCombination] = "Win hands against a combination",
            [MissionType.PlayTournaments] = "Play tournaments",
            [MissionType.KickPlayers] = "Kick players",
            [MissionType.AccumulateWinningsInCasinoGames] = "Accumulate winnings in casino games"
        };

        /// <summary>
        /// A new editor for the type; a type without an editor throws.
        /// </summary>
        public IMissionDetailsViewModel Create(MissionType missionType)
        {
            // Each case builds a fresh editor with fresh inner view models, so calling Create
            // again for the same type gives an editor with no leftover input.
            // GetWinningStreakInCasinoGames, which the transport converter handles, has no case
            // here and reaches the throw.
            switch (missionType)
            {
                case MissionType.PlayHands:
                    // Play-hands missions pick their tables through a poker tables filter that
                    // wraps the rules choice.
                    return new PlayHandsMissionViewModel(new PokerTablesFilterViewModel(CreateRulesViewModel()));
                case MissionType.WinHandsAgainstCombination:
                    // Win-hands missions pair a single-select card combination picker with the
                    // same kind of tables filter, plus the session data.
                    return new WinHandsAgainstCombinationMissionDetailsViewModel(
                        new CardsCombinationViewModel(new CardCombinationsSingleSelectViewModel()),
                        new PokerTablesFilterViewModel(CreateRulesViewModel()),
                        sessionData);
                case MissionType.PlayTournaments:
                    return new PlayTournamentsMissionDetailsViewModel(CreateRulesViewModel(), sessionData, serverDictionaries);
                case MissionType.KickPlayers:
                    return new KickPlayersMissionDetailsViewModel(CreateRulesViewModel());
                case MissionType.AccumulateWinningsInCasinoGames:
                    // Accumulate-winnings missions add a minimum deposit limit editor ahead of the
                    // rules choice.
                    return new AccumulateWinningsMissionDetailsViewModel(new MinDepositLimitViewModel(), CreateRulesViewModel(), sessionData);
                default:
                    throw new ArgumentOutOfRangeException(nameof(missionType), $"No editor for mission type {missionType}");
            }
        }

        /// <summary>
        /// A choice among the access rules, with the empty choice first; the rules come with Init.
        /// </summary>
        private AccessRuleSingleSelectionViewModel CreateRulesViewModel()
        {
            // Each call builds a new navigation service over the same server, so editors never
            // share a selection. The empty array and the null argument are passed through as they
            // stand.
            return new AccessRuleSingleSelectionViewModel(new PlayerAccessRuleNavigationService(server, new BLBaseGUID[0], null))
            {
                AllowNullItem = true
            };
        }
    }
}
