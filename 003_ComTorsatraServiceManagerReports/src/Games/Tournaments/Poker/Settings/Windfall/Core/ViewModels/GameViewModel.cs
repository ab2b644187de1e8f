/*
 * Edits the general part of a windfall poker tournament setting: selected game, seats, level
 * length, seating period and blind position. It also owns one game-parameters view model per
 * tournament type and three additional-option view models. Init must run first because almost
 * everything reads the bean. InitGameParameters then builds the parameter models and selects one
 * by TournamentType, and SetData needs that selection to load level structures. After that,
 * SetSettings or SetDefault fills the fields and Save writes them back. Changing the game switches
 * tournament type, reloads level structures on a type change, and sends OptionEnabledMessage. A
 * currency message refreshes the game list.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common.View.General.Game;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using PokerSetting = Com.Torsatra.ServiceManager.Reports.Common.Games.BLPokerGame;
using PokerVariantsCategory = Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Common.HoldemGamesCategory;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    internal class GameViewModel : BaseValidateViewModel
    {
        /// <summary>
        /// MIN_PLAYERS is the default seat count from SetDefault; MAX_SEATS caps whatever maximum a
        /// game allows when Players is validated.
        /// </summary>
        private const int MIN_PLAYERS = 3;
        private const int MAX_SEATS = 9;

        /// <summary>
        /// Filled once by InitGameParameters. GameParametersViewModel always points at one entry,
        /// the one for the current TournamentType.
        /// </summary>
        private readonly Dictionary<TournamentType, WindfallGameParametersViewModel> gameParametersViewModels;
        private PokerWindfallSettingsBean bean;
        private BLBaseGUID blindPosition;
        private bool blindPositionEnabled;
        private ObservableCollection<GuidItemViewModel> blindPositionList;
        private WindfallGameParametersViewModel gameParametersViewModel;
        private bool gamesIsReadOnly;
        private TimeSpan levelLength;
        /// <summary>
        /// Supplied by SetData and indexed by SetLevelsStructures under Poker or Chinese keys only.
        /// </summary>
        private Dictionary<TournamentType, IReadOnlyList<PokerLevelsStructureDictionaryItem>> levelsStructuresDictionary;
        private int players;
        private int seatingPeriodInSeconds;
        private TournamentType tournamentType;
        private readonly IDictionary<TournamentType, PokerLevelsStructureNavigationService> pokerLevelStructureNavigationServices;
        private readonly IMessenger messenger;
        private readonly PokerWindfallService windfallService;
        /// <summary>
        /// Remembers the tournament type whose level structures were last loaded from
        /// OnGameSelected. It starts at the enum's default value, so the first game selection
        /// reloads only if its type differs from that default.
        /// </summary>
        private TournamentType previousTournamentType;

        public GameViewModel(
            IMessenger messenger,
            PokerWindfallService windfallService,
            IDictionary<TournamentType, PokerLevelsStructureNavigationService> pokerLevelStructureNavigationServices)
        {
            this.messenger = messenger;
            this.windfallService = windfallService;
            this.pokerLevelStructureNavigationServices = pokerLevelStructureNavigationServices;
            gameParametersViewModels = new Dictionary<TournamentType, WindfallGameParametersViewModel>();
            OpenBlindPositionDocLinkCommand = new DelegateCommand(OpenBlindPositionDocLink);
            PlayersChangedCommand = new DelegateCommand(OnPlayersChanged);
            messenger.Register<CurrencyChangedMessage>(this, OnCurrencyChanged);

            GameSelectionSingleSelectViewModel = new GameTypeSingleSelectViewModel();
            GameSelectionSingleSelectViewModel.SelectedItemChanged += OnGameSelected;

            FlipoutAdditionalViewModel = new FlipoutAdditionalViewModel(messenger);
            AllInOrFoldAdditionalViewModel = new AllInOrFoldAdditionalViewModel(messenger);
            BombPotAdditionalViewModel = new BombPotAdditionalViewModel();
        }

        public int Players
        {
            get => players;
            set => SetPropertyValue(ref players, value);
        }

        public ICommand PlayersChangedCommand { get; }

        public TimeSpan LevelLength
        {
            get => levelLength;
            set => SetPropertyValue(ref levelLength, value);
        }

        public ICommand OpenBlindPositionDocLinkCommand { get; }

        public ObservableCollection<GuidItemViewModel> BlindPositionList
        {
            get => blindPositionList;
            set => SetPropertyValue(ref blindPositionList, value);
        }

        public BLBaseGUID BlindPosition
        {
            get => blindPosition;
            set
            {
                // The follow-up runs only when SetPropertyValue reports that the value actually
                // changed.
                if (SetPropertyValue(ref blindPosition, value))
                {
                    OnBlindPositionChanged();
                }
            }
        }

        public bool BlindPositionEnabled
        {
            get => blindPositionEnabled;
            set
            {
                // Turning the blind position off forces it back to SmallBig, as
                // OnBlindPositionEnabledChanged shows.
                if (SetPropertyValue(ref blindPositionEnabled, value))
                {
                    OnBlindPositionEnabledChanged();
                }
            }
        }

        public TournamentType TournamentType
        {
            get => tournamentType;
            set => SetPropertyValue(ref tournamentType, value);
        }

        public bool GamesIsReadOnly
        {
            get => gamesIsReadOnly;
            set => SetPropertyValue(ref gamesIsReadOnly, value);
        }

        public GameTypeSingleSelectViewModel GameSelectionSingleSelectViewModel { get; }

        /// <summary>
        /// The game's identity is the selector's SelectedKey, which is also the key into
        /// bean.Games.
        /// </summary>
        private string GameName
        {
            get => GameSelectionSingleSelectViewModel.SelectedKey;
            set => GameSelectionSingleSelectViewModel.SelectedKey = value;
        }

        /// <summary>
        /// Seating period must be between 1 and 999 seconds. Values outside that range report the
        /// resource message named here.
        /// </summary>
        [Range(1, 999, ErrorMessageResourceName = nameof(Properties.Resources.SEATING_PERIOD_VALUE_CANNOT_BE_NULL),
            ErrorMessageResourceType = typeof(Properties.Resources))]
        public int SeatingPeriodInSeconds
        {
            get => seatingPeriodInSeconds;
            set => SetPropertyValue(ref seatingPeriodInSeconds, value);
        }

        public WindfallGameParametersViewModel GameParametersViewModel
        {
            get => gameParametersViewModel;
            set => SetPropertyValue(ref gameParametersViewModel, value);
        }

        public FlipoutAdditionalViewModel FlipoutAdditionalViewModel { get; }
        public AllInOrFoldAdditionalViewModel AllInOrFoldAdditionalViewModel { get; }
        public BombPotAdditionalViewModel BombPotAdditionalViewModel { get; }

        private void OnCurrencyChanged(CurrencyChangedMessage message)
        {
            // Asks the service for the games valid under the new wallet, passing the current
            // tournament type and game name, and replaces the selector's list with the result.
            var gameTypes = windfallService.WalletChanged(TournamentType, message.PocketWallet, GameName);
            GameSelectionSingleSelectViewModel.SetGames(gameTypes);
        }

        private void OnGameSelected(string gameName)
        {
            // Blind position can only be chosen for games listed in bean.BlindPositionGameNames.
            BlindPositionEnabled = bean.BlindPositionGameNames.Contains(GameName);
            var gameSetting = bean.Games[gameName];
            var gameMetaType = gameSetting.GameMetaType;

            // hasVariant is true when the game type belongs to the club hold'em category; together
            // with no-limit it decides whether the flipout and all-in-or-fold options are offered.
            var hasVariant = new PokerVariantsCategory(bean.ClubGameTypes).Contains(gameSetting.GameType);
            var isNoLimit = false;

            switch (gameMetaType)
            {
                case GameMetaType.Poker:
                    SetTournamentType(TournamentType.Poker);
                    ((WindfallPokerGameParametersViewModel)GameParametersViewModel).GameChanged(gameSetting.GameType);
                    isNoLimit = ((PokerSetting)gameSetting).PokerGameType.Equals(bean.PokerGameTypes.NoLimit);
                    break;

                case GameMetaType.ChinesePoker:
                    SetTournamentType(TournamentType.Chinese);
                    break;

                default:
                    // Only poker and Chinese poker games are supported; any other meta type stops
                    // the selection with an exception.
                    throw new TorsatraException($"Unsupported game meta type: {gameMetaType}");
            }

            // The flag is true only for a no-limit game in the hold'em category; Chinese poker
            // always sends false because isNoLimit stays false.
            messenger.Send(new OptionEnabledMessage(hasVariant && isNoLimit));

            BombPotAdditionalViewModel.HasHoldemGameType(hasVariant);

            // Level structures are reloaded only on a type change, because SetLevelsStructures
            // also calls SetDefault on the parameter model and would overwrite the user's values
            // on every game change.
            var isTournamentTypeChanged = previousTournamentType != TournamentType;
            GameParametersViewModel.LevelsStructureSingleSelectionViewModel.ClearServerError();
            if (isTournamentTypeChanged)
            {
                SetLevelsStructures();
                previousTournamentType = TournamentType;
            }

            // Seat limits depend on the game, so Players is checked again against the newly
            // selected game.
            Validate(nameof(Players));
        }

        private void SetTournamentType(TournamentType tournamentType)
        {
            TournamentType = tournamentType;
            GameParametersViewModel = gameParametersViewModels[tournamentType];
        }

        private void OnPlayersChanged()
        {
            Validate(nameof(Players));
        }

        private void OpenBlindPositionDocLink()
        {
            WebDocPages.DOCS_URL_POKER_TABLES_BUTTON_BLIND_START.Open(bean.WebDocPageUrl);
        }

        public void Init(PokerWindfallSettingsBean bean)
        {
            this.bean = bean;
            BlindPositionList = ComboUtils.GetGuidItemViewModels(bean.BlindPositionNames);
            FlipoutAdditionalViewModel.Init(bean);
            AllInOrFoldAdditionalViewModel.Init(bean);
            BombPotAdditionalViewModel.Init(bean);
        }

        public void InitGameParameters(OperationType operationType)
        {
            // New and cloned settings get a model for every available type so the user can switch
            // games freely. Any other operation builds only the current TournamentType, which must
            // already be set, and later selecting a game of another type would fail to find its
            // model.
            if (operationType == OperationType.New || operationType == OperationType.Clone)
            {
                foreach (var tournamentType in bean.AvailableTournamentTypes)
                    gameParametersViewModels.Add(tournamentType, CreateGameParametersViewModel(tournamentType));
            }
            else
            {
                gameParametersViewModels.Add(TournamentType, CreateGameParametersViewModel(TournamentType));
            }

            foreach (var model in gameParametersViewModels.Values)
            {
                // The read-only flag is copied before Init so each parameter model starts in the
                // same mode as this one.
                model.IsReadOnly = IsReadOnly;
                model.Init(bean);
            }

            // Makes the current type's model active; the dictionary indexer throws if that type
            // was not built above.
            SetTournamentType(TournamentType);
        }

        private WindfallGameParametersViewModel CreateGameParametersViewModel(TournamentType tournamentType)
        {
            // Types without a navigation service are rejected before any model is built.
            if (!pokerLevelStructureNavigationServices.ContainsKey(tournamentType))
                throw new TorsatraException($"Unsupported tournamentType: {tournamentType}");

            var navigationService = pokerLevelStructureNavigationServices[tournamentType];

            switch (tournamentType)
            {
                case TournamentType.Poker:
                    return new WindfallPokerGameParametersViewModel(new PokerLevelsStructureSingleSelectionViewModel(navigationService), new WindafallGameSpeedPokerViewModel(), bean.WebDocPageUrl);

                case TournamentType.Chinese:
                    return new WindfallChinesePokerGameParametersViewModel(new PokerLevelsStructureSingleSelectionViewModel(navigationService), new WindafallGameSpeedChineseViewModel());

                default:
                    throw new TorsatraException("Unsupported view model for tournamentType: " + tournamentType);
            }
        }

        public void SetData(Dictionary<TournamentType, IReadOnlyList<PokerLevelsStructureDictionaryItem>> levelsStructuresDictionary)
        {
            this.levelsStructuresDictionary = levelsStructuresDictionary;
            SetLevelsStructures();
        }

        private void SetLevelsStructures()
        {
            // Any type other than Poker takes the Chinese list, and a missing key throws
            // KeyNotFoundException.
            var levelsStructures = TournamentType == TournamentType.Poker
                ? levelsStructuresDictionary[TournamentType.Poker]
                : levelsStructuresDictionary[TournamentType.Chinese];

            GameParametersViewModel.SetLevelsStructures(levelsStructures);
            // After loading the list, the parameter model is reset to its defaults.
            GameParametersViewModel.SetDefault();
        }

        public void SetSettings(PokerWindfallSetting windfallSetting, OperationType operationType)
        {
            GameName = windfallSetting.GameName;
            Players = windfallSetting.Seats;
            GameParametersViewModel.SetSettings(windfallSetting);
            // A setting with no stored blind position falls back to SmallBig.
            BlindPosition = windfallSetting.BlindPosition ?? bean.BlindPositionTypes.SmallBig;
            LevelLength = windfallSetting.LevelLength;
            // The seating period is truncated to whole seconds; for example, 90.7 seconds becomes
            // 90.
            SeatingPeriodInSeconds = (int)windfallSetting.SeatingPeriod.TotalSeconds;
            GameParametersViewModel.SetSettings(windfallSetting);
            // && binds tighter than ||, so the game is locked when editing a setting that already
            // has an Id, or whenever this view is read-only.
            GamesIsReadOnly = operationType == OperationType.Edit && windfallSetting.Id != null || IsReadOnly;
            FlipoutAdditionalViewModel.SetSettings(windfallSetting);
            AllInOrFoldAdditionalViewModel.SetSettings(windfallSetting);
            BombPotAdditionalViewModel.SetSettings(windfallSetting);
        }

        public void SetDefault()
        {
            BlindPosition = bean.BlindPositionTypes.SmallBig;
            // Defaults are 3-minute levels, a 5-second seating period and MIN_PLAYERS seats, all
            // within the validation ranges below.
            LevelLength = TimeSpan.FromMinutes(3);
            SeatingPeriodInSeconds = 5;
            Players = MIN_PLAYERS;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Players can only be checked once a game is selected, since the limits come from that
            // game.
            if (propertyName == nameof(Players) && GameName != null)
            {
                var gameRestrictions = (BLBaseClubGame)bean.Games[GameName];
                var pokerTableMinSeats = gameRestrictions.MinSeats;
                // Example: a game allowing 2 to 10 seats gives a range of 2 to 9 here, so 10
                // players fails with "between 2 and 9".
                var pokerTableMaxSeats = Math.Min(MAX_SEATS, gameRestrictions.MaxSeats);
                if (Players < pokerTableMinSeats || Players > pokerTableMaxSeats)
                {
                    yield return new ValidationError($"Players must be between {pokerTableMinSeats} and {pokerTableMaxSeats} for {gameRestrictions.Caption} game");
                }
            }

            if (propertyName == nameof(LevelLength))
            {
                // A valid level length is at least 1 second and strictly less than 10,000 minutes.
                if (LevelLength < TimeSpan.FromSeconds(1) || LevelLength >= TimeSpan.FromMinutes(10000))
                {
                    yield return new ValidationError(Properties.Resources.LEVEL_LENGTH_CANT_BE_NULL);
                }
            }
        }

        private void OnBlindPositionEnabledChanged()
        {
            if (!BlindPositionEnabled)
                BlindPosition = bean.BlindPositionTypes.SmallBig;
        }

        private void OnBlindPositionChanged()
        {
            // Tells the level-structure selector whether the Button position is chosen, which it
            // uses for its button-blind setting.
            var button = bean.BlindPositionTypes.Button.Equals(BlindPosition);
            GameParametersViewModel.LevelsStructureSingleSelectionViewModel.SetButtonBlind(button);
        }

        public void Save(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.GameName = GameName;
            windfallSetting.Seats = Players;
            // Rebuilds the period from whole seconds; for example, 5 becomes 00:00:05.
            windfallSetting.SeatingPeriod = new TimeSpan(0, 0, SeatingPeriodInSeconds);
            windfallSetting.LevelLength = LevelLength;
            windfallSetting.BlindPosition = BlindPosition;

            // Sub-models write their own parts of the same setting after the general fields.
            GameParametersViewModel.Save(windfallSetting);
            FlipoutAdditionalViewModel.Save(windfallSetting);
            AllInOrFoldAdditionalViewModel.Save(windfallSetting);
            BombPotAdditionalViewModel.Save(windfallSetting);
        }

        public void SetViewMode()
        {
            // Sets this model, the three option models and the game selector to read-only.
            IsReadOnly = true;
            FlipoutAdditionalViewModel.IsReadOnly = true;
            AllInOrFoldAdditionalViewModel.IsReadOnly = true;
            BombPotAdditionalViewModel.IsReadOnly = true;
            GameSelectionSingleSelectViewModel.IsReadOnly = true;
        }
    }
}
