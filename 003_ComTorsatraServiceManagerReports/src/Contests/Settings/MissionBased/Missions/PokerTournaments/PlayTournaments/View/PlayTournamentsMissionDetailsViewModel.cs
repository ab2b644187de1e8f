/*
 * Backs the play-tournaments mission form: Init fills the outcome combo from a server dictionary,
 * SetMission loads a mission into the bindable properties and SaveMission writes them back, each
 * after the base class handles the tournaments filter rule. The optional outcome is switched by
 * PlayerMustEnabled, and Place only matters when the chosen outcome is TakePlace or ReachTop.
 * Calling Init after SetMission would reset SelectedPlayerMust to ReachPrizes, replacing a loaded
 * outcome.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments.View
{
    // ReSharper disable once ClassCanBeSealed.Global
    internal class PlayTournamentsMissionDetailsViewModel : PokerTournamentsMissionDetailsViewModel<PlayTournamentsMission>
    {
        private int tournaments;
        /// <summary>
        /// When false, the outcome and Place are ignored by validation and cleared on the mission
        /// when saved.
        /// </summary>
        private bool playerMustEnabled;
        private int place;
        private PlayTournamentsMissionPlayerMust selectedPlayerMust;
        private ObservableCollection<ItemViewModel<PlayTournamentsMissionPlayerMust>> playerMustItems;
        private readonly BLSessionData sessionData;
        private readonly ServerDictionaries serverDictionaries;

        public PlayTournamentsMissionDetailsViewModel(AccessRuleSingleSelectionViewModel tournamentsAccessRuleViewModel, BLSessionData sessionData,
            ServerDictionaries serverDictionaries) : base(tournamentsAccessRuleViewModel)
        {
            this.sessionData = sessionData;
            this.serverDictionaries = serverDictionaries;
        }

        public int Tournaments
        {
            get => tournaments;
            set => SetPropertyValue(ref tournaments, value);
        }
        
        public bool PlayerMustEnabled
        {
            get => playerMustEnabled;
            set
            {
                // Errors on Place are cleared only when the flag actually changes, because Place's
                // zero check depends on this flag.
                if (SetPropertyValue(ref playerMustEnabled, value))
                {
                    ClearErrors(nameof(Place));
                }
            }
        }

        public ObservableCollection<ItemViewModel<PlayTournamentsMissionPlayerMust>> PlayerMustItems
        {
            get => playerMustItems;
            private set => SetPropertyValue(ref playerMustItems, value);
        }

        public PlayTournamentsMissionPlayerMust SelectedPlayerMust
        {
            get => selectedPlayerMust;
            set => SetPropertyValue(ref selectedPlayerMust, value);
        }

        public int Place
        {
            get => place;
            set => SetPropertyValue(ref place, value);
        }

        public override WebDocPage WebDocPage => WebDocPages.DOCS_URL_CONTESTS_MB_PLAY_TOURNAMENTS_START;

        public override void Init(MissionBasedContestBean bean)
        {
            base.Init(bean);
            // The server dictionary under this id is rekeyed to enum values through the converter
            // built from the session constants, then turned into combo items.
            var playerMustDictionary =
                new PlayTournamentsMissionPlayerMustEnumConverter(sessionData.Constants.PlayTournamentsMissionPlayerMust).ConvertDictionary(
                    serverDictionaries.GetDictionary("DYID_PLAY_TOURNAMENTS_MISSION_PLAYER_MUST"));
            PlayerMustItems = ComboUtils.GetItemViewModels(playerMustDictionary);
            // Default outcome for a new mission; SetMission replaces it only if the loaded mission
            // has an outcome.
            SelectedPlayerMust = PlayTournamentsMissionPlayerMust.ReachPrizes;
        }

        protected override PlayTournamentsMission CreateMission(IReadOnlyList<Name.MissionName> names)
        {
            return new PlayTournamentsMission(names, Tournaments);
        }
        
        protected override void SetMission(PlayTournamentsMission mission)
        {
            base.SetMission(mission);
            Tournaments = mission.Tournaments;
            // Only turns the flag on; a mission without an outcome leaves PlayerMustEnabled and
            // SelectedPlayerMust as they were.
            if (mission.PlayerMust != null)
            {
                PlayerMustEnabled = true;
                SelectedPlayerMust = mission.PlayerMust.Value;
            }

            // Copied whatever the outcome, so Place shows the stored number even when it is 0 or
            // unused.
            Place = mission.PlayerMustNumber;
        }

        protected override void SaveMission(PlayTournamentsMission mission)
        {
            base.SaveMission(mission);
            // The mission's setter throws TorsatraException if this is zero.
            mission.Tournaments = Tournaments;
            if (PlayerMustEnabled)
            {
                mission.PlayerMust = SelectedPlayerMust;
                // Place is saved only for these two outcomes; for any other outcome
                // mission.PlayerMustNumber keeps its previous value.
                if (SelectedPlayerMust == PlayTournamentsMissionPlayerMust.TakePlace || SelectedPlayerMust == PlayTournamentsMissionPlayerMust.ReachTop)
                {
                    mission.PlayerMustNumber = Place;
                }
            }
            else
            {
                // Disabling clears both values, so the transport converter then sends no
                // playerMust and a playerMustNumber of 0.
                mission.PlayerMust = null;
                mission.PlayerMustNumber = 0;
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Zero is the value the mission's setter rejects, so this error shows it in the form
            // before SaveMission would throw.
            if (propertyName == nameof(Tournaments) && Tournaments == 0)
            {
                yield return new ValidationError(Properties.Resources.VALUE_MUST_BE_POSITIVE, false);
            }

            // Example: flag on, TakePlace chosen and Place 0 gives an error; with ReachPrizes
            // chosen or the flag off, Place 0 passes.
            if (propertyName == nameof(Place) && PlayerMustEnabled && (SelectedPlayerMust == PlayTournamentsMissionPlayerMust.TakePlace ||
                                                                      SelectedPlayerMust == PlayTournamentsMissionPlayerMust.ReachTop) && Place == 0)
            {
                yield return new ValidationError(Properties.Resources.VALUE_MUST_BE_POSITIVE, false);
            }
        }
    }
}
