/*
 * Coordinates the table group editor's tabs and option models, all wired together by one messenger
 * created here, and holds the chosen game and the table counts. Every mode goes through Prepare,
 * which loads tags, access rules and rake structures and switches tabs to boost mode when needed.
 * Load then applies defaults and copies a stored setting in. Choosing a game swaps GameParameters
 * between the Poker and Chinese models and broadcasts what the game allows. Save builds a
 * PokerTableGroupSetting from the fields, the active tabs and the options, sends it through the
 * repository and raises TableGroupSaved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.ChinesePoker.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.AllInOrFold;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Ante;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.BBJ;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.BombPot;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Cap;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Flipout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Restraddle;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.RunItTwice;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Straddle;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Restrictions;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View
{
    /// <summary>
    /// The editor of a poker table group or boost pool: its general tab (names, tags), the game and
    /// its parameters (Poker or Chinese poker, stakes, speed, options), the tables kept open, the rake
    /// structure and the restrictions. Create, Edit, View and Clone fill it; Save sends it.
    /// </summary>
    internal class PokerTableGroupViewModel : AsyncSaveViewModel
    {
        private readonly PokerTableGroupRepository repository;
        private readonly UsedTagsRepository usedTagsRepository;
        private readonly RakeStructureRepository rakeStructureRepository;
        private readonly TableGroupFeatureManagerService featureManagerService;
        /// <summary>
        /// The server's cached session data; languages, games config, constants and formats are all
        /// read from it.
        /// </summary>
        private readonly BLSessionData sessionData;
        /// <summary>
        /// Created here, so option messages stay within this one editor; every option model and
        /// both game parameter models share it.
        /// </summary>
        private readonly IMessenger messenger;
        /// <summary>
        /// Shared by the bad beat jackpot option, both game parameter models and the cap check in
        /// OnGameChanged.
        /// </summary>
        private readonly GameService gameService;

        private OperationType operationType;
        private bool isBoost;
        /// <summary>
        /// settingId and active are set only by Edit, and Save sends them only while OperationType
        /// is Edit. A Clone therefore never carries the source's id or active flag.
        /// </summary>
        private BLBaseGUID settingId;
        private bool active;
        private BLBaseClubGame selectedGame;
        private PokerTableGroupGameParametersViewModel gameParameters;
        /// <summary>
        /// Table counts. Seats must lie in the chosen game's seat range. Max open tables must not
        /// be less than min open tables. Min open and min available tables must not be negative.
        /// </summary>
        private int seats;
        private int minOpenTables;
        private int maxOpenTables;
        private int minAvailableTables;
        private int maxEntries;

        public PokerTableGroupViewModel(PokerTableGroupRepository repository, UsedTagsRepository usedTagsRepository, IServer server)
        {
            this.repository = repository;
            this.usedTagsRepository = usedTagsRepository;
            rakeStructureRepository = new RakeStructureRepository(server);
            featureManagerService = new TableGroupFeatureManagerService(server);
            sessionData = SessionDataCache.Instance[server];
            messenger = new Messenger();
            gameService = new GameService(server);

            General = new GeneralViewModel(sessionData.Languages, sessionData.Options.DefaultLanguageCode, featureManagerService);
            Ante = new AnteAdditionalViewModel(messenger);
            Straddle = new StraddleAdditionalViewModel(messenger);
            Restraddle = new RestraddleAdditionalViewModel(messenger);
            RunItTwice = new RunItTwiceAdditionalViewModel(messenger);
            Flipout = new FlipoutViewModel(messenger);
            AllInOrFold = new AllInOrFoldViewModel(messenger);
            BombPot = new BombPotViewModel(messenger);
            Cap = new CapAdditionalViewModel(messenger);
            // The bad beat jackpot option also gets the feature flags and its own jackpot
            // services, built for this server.
            BadBeatJackpot = new BadBeatJackpotAdditionalViewModel(messenger, featureManagerService,
                new JackpotService(server, sessionData.GamesConfig, sessionData.Constants.JackpotStatus), gameService, new BadBeatJackpotService(server));
            // Only the Poker model gets the game-level options: ante, straddle, restraddle, run it
            // twice, flipout, all in or fold and bomb pot. The Chinese model takes just the
            // messenger, its speed model and the game service. Cap and bad beat jackpot stay here,
            // outside both.
            PokerGameParameters = new PokerTableGameParametersViewModel(messenger, new PokerTableGameSpeedViewModel(),
                new BlindPositionGameService(server), Ante, Restraddle, RunItTwice, Straddle, Flipout, AllInOrFold, BombPot, gameService);
            ChineseGameParameters = new PokerChineseTableGroupGameParametersViewModel(messenger, new PokerChineseTableGameSpeedViewModel(), gameService);
            // Access rules and their navigation are limited to player users in the poker tables
            // access area.
            Restrictions = new RestrictionsViewModel(new RestrictionsService(server),
                new AccessRulesService(server, sessionData.Constants.UserTypes.Player, new[] { sessionData.Constants.UserAccessAreas.PokerTables }),
                new PlayerAccessRuleNavigationService(server, new[] { sessionData.Constants.UserAccessAreas.PokerTables }, null));
            RakeStructure = new RakeStructureSingleSelectionViewModel(new RakeStructureNavigationService(server,
                "Create poker rake structure", "Edit poker rake structure", "View poker rake structure"));
            // Only club games, sorted by caption; this list feeds both SelectedGame and the lookup
            // by name in Load.
            Games = sessionData.GamesConfig.GamesDictionary.Values.OfType<BLBaseClubGame>().OrderBy(game => game.Caption).ToList();
        }

        /// <summary>
        /// Raised with the server's answer to a save; its changed object is the list row.
        /// </summary>
        public event Action<AsyncCallEventArgs> TableGroupSaved;

        public OperationType OperationType
        {
            get => operationType;
            private set => SetPropertyValue(ref operationType, value);
        }

        /// <summary>
        /// A boost pool, not a table group.
        /// </summary>
        public bool IsBoost
        {
            get => isBoost;
            private set => SetPropertyValue(ref isBoost, value);
        }

        public GeneralViewModel General { get; }

        public PokerTableGameParametersViewModel PokerGameParameters { get; }

        public PokerChineseTableGroupGameParametersViewModel ChineseGameParameters { get; }

        public RestrictionsViewModel Restrictions { get; }

        public RakeStructureSingleSelectionViewModel RakeStructure { get; }

        public AnteAdditionalViewModel Ante { get; }

        public StraddleAdditionalViewModel Straddle { get; }

        public RestraddleAdditionalViewModel Restraddle { get; }

        public RunItTwiceAdditionalViewModel RunItTwice { get; }

        public FlipoutViewModel Flipout { get; }

        public AllInOrFoldViewModel AllInOrFold { get; }

        public BombPotViewModel BombPot { get; }

        public CapAdditionalViewModel Cap { get; }

        public BadBeatJackpotAdditionalViewModel BadBeatJackpot { get; }

        /// <summary>
        /// The club games a table group can be played with.
        /// </summary>
        public IReadOnlyList<BLBaseClubGame> Games { get; }

        public BLBaseClubGame SelectedGame
        {
            get => selectedGame;
            set
            {
                // OnGameChanged runs only when SetPropertyValue reports a change, so setting the
                // same game again sends no messages.
                if (SetPropertyValue(ref selectedGame, value))
                {
                    OnGameChanged();
                }
            }
        }

        /// <summary>
        /// The parameters of the chosen game's family: Poker or Chinese poker.
        /// </summary>
        public PokerTableGroupGameParametersViewModel GameParameters
        {
            get => gameParameters;
            private set => SetPropertyValue(ref gameParameters, value);
        }

        /// <summary>
        /// False when no game is chosen, so the Poker-only validators still run in that case.
        /// </summary>
        public bool IsChinesePoker => SelectedGame?.GameMetaType == GameMetaType.ChinesePoker;

        public int Seats
        {
            get => seats;
            set => SetPropertyValue(ref seats, value);
        }

        public int MinOpenTables
        {
            get => minOpenTables;
            set
            {
                // The max-versus-min rule is checked under MaxOpenTables, so a new min re-checks
                // max. Example: with max 2, setting min to 3 gives max the error "Max open tables
                // can't be less than min open tables".
                if (SetPropertyValue(ref minOpenTables, value))
                {
                    Validate(nameof(MaxOpenTables));
                }
            }
        }

        public int MaxOpenTables
        {
            get => maxOpenTables;
            set
            {
                if (SetPropertyValue(ref maxOpenTables, value))
                {
                    Validate(nameof(MinOpenTables));
                }
            }
        }

        public int MinAvailableTables
        {
            get => minAvailableTables;
            set => SetPropertyValue(ref minAvailableTables, value);
        }

        /// <summary>
        /// The players a boost pool takes at most.
        /// </summary>
        public int MaxEntries
        {
            get => maxEntries;
            set => SetPropertyValue(ref maxEntries, value);
        }

        /// <summary>
        /// A new table group (or boost pool) with the default values and the first game.
        /// </summary>
        public async Task Create(bool isBoost)
        {
            // Create mode is set before Prepare; Save will later send no id and an inactive
            // setting.
            OperationType = OperationType.Create;
            await Prepare(isBoost);
            foreach (var tab in AllTabs())
            {
                tab.SetDefault();
            }

            // Choosing the game runs OnGameChanged, which picks GameParameters and sends the
            // game's limits to the options. Example: a first game with MaxSeats 9 gives Seats 9;
            // with no club games, Seats becomes 0.
            SelectedGame = Games.FirstOrDefault();
            Seats = SelectedGame?.MaxSeats ?? 0;
            // A new group starts at 1 for min open, max open and min available tables, which
            // passes every table count rule.
            MinOpenTables = 1;
            MaxOpenTables = 1;
            MinAvailableTables = 1;
        }

        /// <summary>
        /// The kept table group, to change; what a kept one may not change is locked.
        /// </summary>
        public async Task Edit(BLBaseGUID id)
        {
            OperationType = OperationType.Edit;
            // On a failed load the method returns early: the tabs are not switched to edit mode,
            // and settingId keeps its earlier value.
            var setting = await Load(id);
            if (setting == null)
            {
                return;
            }

            // Kept only for Save; no property exposes active, and Save just carries it back when
            // editing.
            settingId = setting.Id;
            active = setting.Active;
            foreach (var tab in AllTabs())
            {
                tab.SetEditMode();
            }
        }

        /// <summary>
        /// The kept table group, read only.
        /// </summary>
        public async Task View(BLBaseGUID id)
        {
            OperationType = OperationType.View;
            // Save is turned off before loading starts; the read-only flags and view mode are set
            // after Load, whether or not it succeeded.
            SaveEnabled = false;
            await Load(id);
            IsReadOnly = true;
            RakeStructure.IsReadOnly = true;
            foreach (var tab in AllTabs())
            {
                tab.SetViewMode();
            }
        }

        /// <summary>
        /// A new, inactive table group with the values of the kept one.
        /// </summary>
        public async Task Clone(BLBaseGUID id)
        {
            // Only the mode differs from Edit. In Create mode Save drops the loaded id and active
            // flag, and the tabs are left as Load set them rather than switched to edit mode.
            OperationType = OperationType.Create;
            await Load(id);
        }

        protected override async Task Save()
        {
            // Example: editing an active group sends its id and Active true, while creating or
            // cloning sends a null id and Active false. An unchecked cap goes out as 0, which Load
            // reads back as the cap option being off.
            var setting = new PokerTableGroupSetting(General.Names.GetContent())
            {
                Id = OperationType == OperationType.Edit ? settingId : null,
                Active = OperationType == OperationType.Edit && active,
                GameName = SelectedGame.Name,
                Seats = Seats,
                MinOpenTables = MinOpenTables,
                MaxOpenTables = MaxOpenTables,
                MinAvailableTables = MinAvailableTables,
                MaxEntries = MaxEntries,
                RakeStructureId = RakeStructure.SelectedKey,
                Cap = Cap.OptionChecked ? Cap.Cap : 0
            };
            // Tabs() yields only the current GameParameters, so only the chosen game model's
            // values are written; edits in the other model are not saved.
            foreach (var tab in Tabs())
            {
                tab.Save(setting);
            }

            // The attributes are read after the tabs have saved, from the same chosen parameters
            // model.
            setting.SetPokerTableAttributes(GameParameters.GetPokerTableAttributes());
            // An unchecked option sends no jackpot even if one is still selected; in that case the
            // key and name both go as null.
            var jackpot = BadBeatJackpot.OptionChecked ? BadBeatJackpot.BadBeatJackpotSingleSelectionViewModel.SelectedItem : null;
            setting.JackpotId = jackpot?.Key;
            setting.JackpotName = jackpot?.Value;

            var result = await repository.SaveTableGroup(setting, IsBoost);
            // Listeners get the result before OnSave receives the load flag, and they get it
            // whether or not the save succeeded.
            TableGroupSaved?.Invoke(result);
            OnSave(result.IsLoaded);
        }

        /// <summary>
        /// Checks the tabs of the chosen game only, and the tables' numbers.
        /// </summary>
        public override bool Validate()
        {
            // The non-short-circuit & makes every validator run, so all tabs show their errors
            // together instead of stopping at the first failure.
            var valid = General.Validate() & GameParameters.Validate() & Restrictions.Validate() & Cap.Validate();
            if (!IsChinesePoker)
            {
                // Ante, bomb pots and bad beat jackpots are checked only when the game is not
                // Chinese poker.
                valid &= Ante.Validate() & BombPot.Validate() & BadBeatJackpot.Validate();
            }

            return valid & Validate(nameof(Seats)) & Validate(nameof(MinOpenTables)) & Validate(nameof(MaxOpenTables))
                   & Validate(nameof(MinAvailableTables));
        }

        /// <summary>
        /// Yields at most one error per property; property names not listed here yield none.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(Seats):
                    // No check while no game is chosen. Example: a game allowing 2 to 9 seats with
                    // Seats 10 yields "Seats must be from 2 to 9".
                    if (SelectedGame != null && (Seats < SelectedGame.MinSeats || Seats > SelectedGame.MaxSeats))
                    {
                        yield return new ValidationError($"Seats must be from {SelectedGame.MinSeats} to {SelectedGame.MaxSeats}");
                    }

                    break;
                case nameof(MinOpenTables):
                    // Zero is allowed.
                    if (MinOpenTables < 0)
                    {
                        yield return new ValidationError("Min open tables can't be negative");
                    }

                    break;
                case nameof(MaxOpenTables):
                    // Equal values pass: min 3 and max 3 is valid, min 3 and max 2 is not.
                    if (MaxOpenTables < MinOpenTables)
                    {
                        yield return new ValidationError("Max open tables can't be less than min open tables");
                    }

                    break;
                case nameof(MinAvailableTables):
                    if (MinAvailableTables < 0)
                    {
                        yield return new ValidationError("Min available tables can't be negative");
                    }

                    break;
            }
        }

        /// <summary>
        /// The tabs a save writes: the general one, the chosen game's parameters and the restrictions.
        /// </summary>
        private IEnumerable<BasePokerTableGroupViewModel> Tabs()
        {
            yield return General;
            yield return GameParameters;
            yield return Restrictions;
        }

        /// <summary>
        /// Loads what every mode needs (the tags in use, the access rules, the rake structures) and
        /// sets the boost mode.
        /// </summary>
        private async Task Prepare(bool isBoost)
        {
            IsBoost = isBoost;
            // IsLoading stays set for the whole load and is cleared in finally, even when a
            // request throws.
            IsLoading = true;
            try
            {
                // Without the tags feature no request is made, and the presets get an empty
                // result.
                var tags = featureManagerService.TagsFeatureEnabled
                    ? await usedTagsRepository.GetUsedTags()
                    : CallResult<IReadOnlyList<string>>.Empty;
                var presets = new PokerTableGroupPresets(tags);
                await Restrictions.Load();
                var rakeStructures = await rakeStructureRepository.GetRakeStructureItems();
                // When the rake structures did not load and Value is null, the choice list is
                // simply empty.
                RakeStructure.Items = ComboUtils.GetGuidItemViewModels(rakeStructures.Value ?? new List<BLEntityItem>());
                // Every tab, including both game parameter models, gets the presets. When isBoost
                // is false, the tabs' mode is left as it was.
                foreach (var tab in AllTabs())
                {
                    tab.SetPreset(presets);
                    if (isBoost)
                    {
                        tab.SetBoostMode();
                    }
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Fills the editor from the kept table group; null (and nothing filled) when it is not loaded.
        /// </summary>
        private async Task<PokerTableGroupSetting> Load(BLBaseGUID id)
        {
            var loaded = await repository.GetTableGroup(id);
            // When the load fails, nothing is prepared or filled and the caller gets null.
            if (!loaded.IsLoaded)
            {
                return null;
            }

            var setting = loaded.Value;
            // Boost mode is read from the stored attributes, so Edit, View and Clone all take the
            // stored group's mode.
            await Prepare(setting.PokerTableAttributes.Contains(PokerTableAttribute.Boost));
            foreach (var tab in AllTabs())
            {
                // Defaults are applied first, so fields the setting does not touch show defaults
                // rather than values from an earlier load.
                tab.SetDefault();
            }

            // The jackpot id is set before the game, so it is already in place when selecting the
            // game makes OnGameChanged send its GameChangedMessage.
            BadBeatJackpot.SetJackpotId(setting.JackpotId);
            // The game must be selected before GameParameters.SetSettings below, because
            // OnGameChanged is what points GameParameters at the Poker or the Chinese model.
            SelectedGame = Games.FirstOrDefault(game => game.Name == setting.GameName);
            Seats = setting.Seats;
            MinOpenTables = setting.MinOpenTables;
            MaxOpenTables = setting.MaxOpenTables;
            MinAvailableTables = setting.MinAvailableTables;
            MaxEntries = setting.MaxEntries;
            RakeStructure.SelectedKey = setting.RakeStructureId;
            // A cap above 0 turns the option on; 0 means no cap, which matches how Save writes it.
            Cap.OptionChecked = setting.Cap > 0;
            Cap.Cap = setting.Cap;
            General.SetSettings(setting);
            GameParameters.SetSettings(setting);
            Restrictions.SetSettings(setting);
            // The option is on exactly when a jackpot id was stored.
            BadBeatJackpot.OptionChecked = setting.JackpotId != null;
            return setting;
        }

        /// <summary>
        /// Unlike Tabs(), this yields both game parameter models, so presets, defaults and modes
        /// also reach the one not currently in use.
        /// </summary>
        private IEnumerable<BasePokerTableGroupViewModel> AllTabs()
        {
            yield return General;
            yield return PokerGameParameters;
            yield return ChineseGameParameters;
            yield return Restrictions;
        }

        /// <summary>
        /// Switches the parameters to the game's family and tells the options what the game allows:
        /// its wallet, bad beat jackpots (for the game types that keep them), a cap (not for fixed limit
        /// games) and bomb pots (Poker games).
        /// </summary>
        private void OnGameChanged()
        {
            // Raised first, even for a null game, so bindings on IsChinesePoker always follow the
            // selection.
            OnPropertyChanged(nameof(IsChinesePoker));
            if (SelectedGame == null)
            {
                return;
            }

            var game = SelectedGame;
            var isPoker = game.GameMetaType == GameMetaType.Poker;
            GameParameters = isPoker ? PokerGameParameters : ChineseGameParameters;

            // The caption is null when the session does not know the game's wallet type.
            var walletCaption = sessionData.GetWalletType(game.Wallet)?.Name;
            messenger.Send(new WalletChangedMessage(new PocketWallet(PocketType.Cash, game.Wallet, walletCaption),
                sessionData.ServerFormatProvider.GetWalletFormat(PocketType.Cash, game.Wallet)));
            // Example: when the game type has no entry in PokerGameTypesDictionary, the game's own
            // caption is used instead.
            var gameTypeCaption = sessionData.GamesConfig.PokerGameTypesDictionary.TryGetValue(game.GameType, out var caption) ? caption : game.Caption;
            // Bad beat jackpots are offered only for Poker games whose type is a key of
            // BbjGameTypes.
            messenger.Send(new GameChangedMessage(game.Name, game.GameType, gameTypeCaption,
                isPoker && sessionData.GamesConfig.BbjGameTypes.ContainsKey(game.GameType)));
            // The cap option is disabled for games listed among the limit game names.
            messenger.Send(new CapOptionEnabledMessage(!gameService.LimitGameNames.Contains(game.Name)));
            // Bomb pots are enabled for Poker games only; the second argument is always false
            // here.
            messenger.Send(new BombPotOptionEnabledMessage(isPoker, false));
            if (isPoker)
            {
                // Only the Poker parameters model is told about the new game.
                PokerGameParameters.GameChanged(game.Name, game, game.GameType);
            }

            // The seat range comes from the game, so Seats is re-checked against the new bounds.
            Validate(nameof(Seats));
        }
    }
}
