/*
 * Edits the game parameters of one poker table: blind position, stakes, buy-in, ante, Teen Patti
 * boot amount, max entries in boost mode, and the on/off state of the additional-option view
 * models (straddle, re-straddle, run it twice, flipout, all-in-or-fold, bomb pot, ante).
 * SetSettings loads a PokerTableGroupSetting into the bindable properties and sub-view models, and
 * Save and GetPokerTableAttributes write the current state back. GameChanged must run when the
 * game selection changes, because ante rules, stake enabling and Teen Patti checks read the game
 * it stores. Property setters chain into each other: a stake or blind change can recompute ante
 * and the other stake, then re-run validation of related fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.ChinesePoker.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.AllInOrFold;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Ante;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.BombPot;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Flipout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Restraddle;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.RunItTwice;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Straddle;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game.TeenPattiSettingMaximum;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game
{
    /// <summary>
    /// Table-level game parameters layered on the group view model. It shares the messenger,
    /// service and game speed view model with the base and adds poker-specific rules.
    /// </summary>
    internal class PokerTableGameParametersViewModel : PokerTableGroupGameParametersViewModel
    {
        #region Constants

        /// <summary>
        /// Bounds and default for the max-entry choices. They apply only in boost mode:
        /// InitMaxEntities fills 1 to 10 and SetDefault selects 4.
        /// </summary>
        private const int FROM_MAX_ENTRY = 1;
        private const int TO_MAX_ENTRY = 10;
        private const int DEFAULT_MAX_ENTRY = 4;

        #endregion

        #region Fields

        /// <summary>
        /// Supplies blind position names, the Button and SmallBig types, and the game names that
        /// allow choosing a blind position.
        /// </summary>
        private readonly BlindPositionGameService blindPositionService;

        /// <summary>
        /// Selected blind position. Equality with the Button type drives ButtonBlind and so most of
        /// the stake, ante and buy-in rules.
        /// </summary>
        private BLBaseGUID blindPosition;
        private bool blindPositionEnabled;
        private ObservableCollection<GuidItemViewModel> blindPositionList;
        private bool buttonBlind;
        private decimal highBuyIn;
        private decimal highStake;
        private bool isAnteRequired;
        private bool isBoostMode;
        private bool isLimitedGame;
        private decimal lowBuyIn;
        private decimal lowStakes;
        private ObservableCollection<int> maxEntryList;
        private int selectedMaxEntry;

        /// <summary>
        /// Additional-option view models owned by this view model. Their OptionChecked flags are
        /// read in Save and GetPokerTableAttributes and set in SetSettings.
        /// </summary>
        private readonly AnteAdditionalViewModel anteViewModel;
        private readonly BombPotViewModel bombPotViewModel;
        private readonly RestraddleAdditionalViewModel reStraddleViewModel;
        private readonly RunItTwiceAdditionalViewModel runItTwiceViewModel;
        private readonly StraddleAdditionalViewModel straddleViewModel;
        private readonly FlipoutViewModel flipoutViewModel;
        private readonly AllInOrFoldViewModel allInOrFoldViewModel;

        /// <summary>
        /// Game from the last GameChanged call. It stays null until then, and UpdateIsAnteRequired
        /// does nothing while it is null.
        /// </summary>
        private BLPokerGame selectedGame;
        /// <summary>
        /// Set from the game type in GameChanged. It switches stake and buy-in validation from
        /// stake-based rules to boot-amount rules.
        /// </summary>
        private bool isTeenPatti;
        private decimal bootAmount;
        /// <summary>
        /// Game speed sub-view model, also handed to the base constructor. Its values become the
        /// timeouts and time banks in Save.
        /// </summary>
        private PokerTableGameSpeedViewModel pokerChineseTableGameSpeedViewModel;

        #endregion

        #region Properties

        /// <summary>
        /// Teen Patti maximum settings. They are loaded, saved and defaulted alongside the table
        /// settings.
        /// </summary>
        public TeenPattiSettingMaximumViewModel TeenPattiSettingMaximum { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the injected view models and services. It fills the blind position combo list
        /// once from the service names and builds the Teen Patti maximum view model from the server
        /// URL.
        /// </summary>
        public PokerTableGameParametersViewModel
        (
            IMessenger messenger,
            PokerTableGameSpeedViewModel pokerChineseTableGameSpeedViewModel,
            BlindPositionGameService blindPositionService,
            AnteAdditionalViewModel anteViewModel,
            RestraddleAdditionalViewModel reStraddleViewModel,
            RunItTwiceAdditionalViewModel runItTwiceViewModel,
            StraddleAdditionalViewModel straddleViewModel,
            FlipoutViewModel flipoutViewModel,
            AllInOrFoldViewModel allInOrFoldViewModel,
            BombPotViewModel bombPotViewModel,
            GameService service) : base(messenger, pokerChineseTableGameSpeedViewModel, service)
        {
            PokerChineseTableGameSpeedViewModel = pokerChineseTableGameSpeedViewModel;

            // The list is built from blindPositionService before the field is assigned, so it uses
            // the parameter directly.
            BlindPositionList = ComboUtils.GetGuidItemViewModels(blindPositionService.BlindPositionNames);
            this.blindPositionService = blindPositionService;

            this.anteViewModel = anteViewModel;
            this.bombPotViewModel = bombPotViewModel;
            this.reStraddleViewModel = reStraddleViewModel;
            this.runItTwiceViewModel = runItTwiceViewModel;
            this.straddleViewModel = straddleViewModel;
            this.flipoutViewModel = flipoutViewModel;
            this.allInOrFoldViewModel = allInOrFoldViewModel;

            OpenBlindPositionDocLinkCommand = new DelegateCommand(OpenBlindPositionDocLink);

            TeenPattiSettingMaximum = new TeenPattiSettingMaximumViewModel(new WebDocPageUrl(service.Server.Url));
        }

        #endregion

        #region Commands

        public ICommand OpenBlindPositionDocLinkCommand { get; }

        #endregion

        #region Bindable properties

        /// <summary>
        /// True only for games listed in BlindPositionGameNames. It is also part of the
        /// ante-required rule.
        /// </summary>
        public bool BlindPositionEnabled
        {
            get => blindPositionEnabled;
            set => SetPropertyValue(ref blindPositionEnabled, value);
        }

        public BLBaseGUID BlindPosition
        {
            get => blindPosition;
            set
            {
                // Follow-up work runs only when SetPropertyValue reports a change, so setting the
                // same position twice does not recompute the ante again.
                if (SetPropertyValue(ref blindPosition, value))
                {
                    OnBlindPositionChanged();
                }
            }
        }

        public decimal LowBuyIn
        {
            get => lowBuyIn;
            set
            {
                // Buy-in bounds are validated against each other and against the low stake, so
                // changing the low bound re-checks both.
                if (SetPropertyValue(ref lowBuyIn, value))
                {
                    Validate(nameof(HighBuyIn));
                    Validate(nameof(LowStakes));
                }
            }
        }

        public decimal HighBuyIn
        {
            get => highBuyIn;
            set
            {
                if (SetPropertyValue(ref highBuyIn, value))
                {
                    Validate(nameof(LowBuyIn));
                }
            }
        }

        /// <summary>
        /// Set for games in LimitGameNames. In that case the high buy-in check is skipped and Save
        /// writes no upper buy-in bound.
        /// </summary>
        public bool IsLimitedGame
        {
            get => isLimitedGame;
            set => SetPropertyValue(ref isLimitedGame, value);
        }

        /// <summary>
        /// Derived from BlindPosition in OnBlindPositionChanged. With a button blind only the high
        /// stake is used, so both the high stake and min buy-in rules depend on it.
        /// </summary>
        public bool ButtonBlind
        {
            get => buttonBlind;
            set
            {
                if (SetPropertyValue(ref buttonBlind, value))
                {
                    Validate(nameof(HighStake));
                    Validate(nameof(LowBuyIn));
                }
            }
        }

        public ObservableCollection<GuidItemViewModel> BlindPositionList
        {
            get => blindPositionList;
            set => SetPropertyValue(ref blindPositionList, value);
        }

        private bool isStakesEnabled;

        /// <summary>
        /// False for Turkish and Seka21 game types. When false, Save writes no stake and the min
        /// buy-in is checked against the ante instead.
        /// </summary>
        public bool IsStakesEnabled
        {
            get => isStakesEnabled;
            set
            {
                if (SetPropertyValue(ref isStakesEnabled, value))
                {
                    Validate(nameof(LowStakes));
                }
            }
        }

        public bool IsTeenPatti
        {
            get => isTeenPatti;
            set => SetPropertyValue(ref isTeenPatti, value);
        }

        /// <summary>
        /// Validation of LowBuyIn runs on every assignment, even an unchanged one, because the Teen
        /// Patti min buy-in is twice the boot amount.
        /// </summary>
        public decimal BootAmount
        {
            get => bootAmount;
            set
            {
                SetPropertyValue(ref bootAmount, value);

                Validate(nameof(LowBuyIn));
            }
        }

        /// <summary>
        /// On change it recalculates the ante from the low stake, fills a zero high stake with
        /// double the low stake, then re-validates the dependent fields. For example, LowStakes 5
        /// with HighStake 0 sets HighStake to 10, whose setter sees LowStakes is nonzero and stops,
        /// so the chain ends.
        /// </summary>
        public decimal LowStakes
        {
            get => lowStakes;
            set
            {
                if (SetPropertyValue(ref lowStakes, value))
                {
                    UpdateAnteByLowStake();
                    UpdateHighStakes();
                    Validate(nameof(LowBuyIn));
                    Validate(nameof(HighStake));
                }
            }
        }

        public decimal HighStake
        {
            get => highStake;
            set
            {
                // Mirror of LowStakes: with a button blind the ante follows the high stake, and a
                // zero low stake becomes half the high stake. For example, HighStake 10 with
                // LowStakes 0 gives LowStakes 5.
                if (SetPropertyValue(ref highStake, value))
                {
                    UpdateAnteByHighStake();
                    UpdateLowStakes();
                    Validate(nameof(LowStakes));
                }
            }
        }

        public PokerTableGameSpeedViewModel PokerChineseTableGameSpeedViewModel
        {
            get => pokerChineseTableGameSpeedViewModel;
            set => SetPropertyValue(ref pokerChineseTableGameSpeedViewModel, value);
        }

        public ObservableCollection<int> MaxEntryList
        {
            get => maxEntryList;
            set => SetPropertyValue(ref maxEntryList, value);
        }

        /// <summary>
        /// Bound to the max-entry combo. It is saved only in boost mode.
        /// </summary>
        public int SelectedMaxEntry
        {
            get => selectedMaxEntry;
            set => SetPropertyValue(ref selectedMaxEntry, value);
        }

        #endregion

        #region BaseViewModel

        /// <summary>
        /// Read-only view mode also locks every additional-option sub-view model and the Teen Patti
        /// maximum editor.
        /// </summary>
        public override void SetViewMode()
        {
            base.SetViewMode();

            straddleViewModel.IsReadOnly = true;
            reStraddleViewModel.IsReadOnly = true;
            runItTwiceViewModel.IsReadOnly = true;
            anteViewModel.IsReadOnly = true;
            bombPotViewModel.IsReadOnly = true;
            TeenPattiSettingMaximum.IsReadOnly = true;
            flipoutViewModel.IsReadOnly = true;
            allInOrFoldViewModel.IsReadOnly = true;
        }

        /// <summary>
        /// Boost mode hides the straddle and re-straddle options and builds the max-entry list. The
        /// flag also adds the Boost attribute and saves MaxEntryPerPlayer later.
        /// </summary>
        public override void SetBoostMode()
        {
            base.SetBoostMode();

            straddleViewModel.OptionVisible = false;
            reStraddleViewModel.OptionVisible = false;
            isBoostMode = true;

            InitMaxEntities();
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Fills only an empty low stake, so a value the user entered is never overwritten.
        /// Division keeps decimal precision, so 5 becomes 2.5.
        /// </summary>
        private void UpdateLowStakes()
        {
            if (LowStakes == 0)
            {
                LowStakes = HighStake / 2;
            }
        }

        private void UpdateHighStakes()
        {
            if (HighStake == 0)
            {
                HighStake = LowStakes * 2;
            }
        }

        /// <summary>
        /// The ante follows the low stake only when an ante is required and the blind is not a
        /// button blind. In the button-blind case UpdateAnteByHighStake sets it instead.
        /// </summary>
        private void UpdateAnteByLowStake()
        {
            if (isAnteRequired && !ButtonBlind)
            {
                anteViewModel.Ante = service.CalcDefaultAnte(selectedGame, LowStakes);
            }
        }

        /// <summary>
        /// Order matters: ButtonBlind must be updated before UpdateIsAnteRequired, which reads it,
        /// and before UpdateAnteByHighStake, which copies the high stake into the ante only for a
        /// button blind.
        /// </summary>
        private void OnBlindPositionChanged()
        {
            ButtonBlind = BlindPosition.Equals(blindPositionService.BlindPositionTypes.Button);
            UpdateIsAnteRequired();
            UpdateAnteByHighStake();
        }

        /// <summary>
        /// An ante is required when the game lists the AnteRequired option, or when a button blind
        /// is chosen in a game that allows blind positions. The result and whether the game is
        /// Mixed are broadcast so the ante view can react.
        /// </summary>
        private void UpdateIsAnteRequired()
        {
            if (selectedGame == null)
            {
                return;
            }

            var anteRequiredOption = service.GamesConfigOptions.AnteRequired;

            isAnteRequired = selectedGame.Options.Contains(anteRequiredOption) || (BlindPositionEnabled && ButtonBlind);
            var isMixedGame = selectedGame.GameType.Equals(service.ClubGameTypes.Mixed);

            messenger.Send(new AnteOptionRequiredMessage(isAnteRequired, isMixedGame));
        }

        private void UpdateAnteByHighStake()
        {
            if (ButtonBlind)
            {
                anteViewModel.Ante = HighStake;
            }
        }

        /// <summary>
        /// Rebuilds the list of allowed max entries, 1 through 10 inclusive, as a new collection so
        /// the binding is notified.
        /// </summary>
        private void InitMaxEntities()
        {
            var maxEntries = new List<int>();

            for (var i = FROM_MAX_ENTRY; i <= TO_MAX_ENTRY; i++)
            {
                maxEntries.Add(i);
            }

            MaxEntryList = new ObservableCollection<int>(maxEntries);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Switches every additional option that supports it into edit mode.
        /// </summary>
        public override void SetEditMode()
        {
            straddleViewModel.SetEditMode(true);
            reStraddleViewModel.SetEditMode(true);
            runItTwiceViewModel.SetEditMode(true);
            flipoutViewModel.SetEditMode(true);
            allInOrFoldViewModel.SetEditMode(true);
        }

        /// <summary>
        /// Loads a stored setting. BlindPosition is assigned before the stakes so ButtonBlind is
        /// already correct when the stake setters recompute the ante. A stored ante above zero is
        /// applied after that and replaces any recomputed value.
        /// </summary>
        public override void SetSettings(PokerTableGroupSetting pokerTableSetting)
        {
            base.SetSettings(pokerTableSetting);

            var runItThreeTimes = pokerTableSetting.PokerTableAttributes.Contains(PokerTableAttribute.RunItThreeTimes);
            var restraddle = pokerTableSetting.PokerTableAttributes.Contains(PokerTableAttribute.StraddleRestraddle);

            flipoutViewModel.OptionChecked = pokerTableSetting.PokerTableAttributes.Contains(PokerTableAttribute.Flipout);
            allInOrFoldViewModel.OptionChecked = pokerTableSetting.PokerTableAttributes.Contains(PokerTableAttribute.AllInOrFold);
            // Straddle is shown checked only when re-straddle is absent, because
            // GetPokerTableAttributes writes both attributes for a re-straddle.
            straddleViewModel.OptionChecked = pokerTableSetting.PokerTableAttributes.Contains(PokerTableAttribute.Straddle) && !restraddle;
            reStraddleViewModel.OptionChecked = restraddle;
            // RunItThreeTimes alone still checks the run-it-twice option, and the three-times
            // choice is kept on that sub-view model.
            runItTwiceViewModel.OptionChecked = pokerTableSetting.PokerTableAttributes.Contains(PokerTableAttribute.RunItTwice) || runItThreeTimes;
            runItTwiceViewModel.RunItThreeTimes = runItThreeTimes;
            PokerChineseTableGameSpeedViewModel.SetSettings(pokerTableSetting);

            var buyInRange = pokerTableSetting.BuyIn;

            if (buyInRange != null)
            {
                // Missing range ends load as zero.
                LowBuyIn = buyInRange.From ?? default;
                HighBuyIn = buyInRange.To ?? default;
            }

            SelectedMaxEntry = pokerTableSetting.MaxEntryPerPlayer;
            BlindPosition = pokerTableSetting.BlindPosition;
            var stake = pokerTableSetting.Stake;

            if (stake != null)
            {
                LowStakes = stake.From ?? default;
                HighStake = stake.To ?? default;
            }

            if (pokerTableSetting.Ante > 0)
            {
                anteViewModel.OptionChecked = true;
                anteViewModel.Ante = pokerTableSetting.Ante;
            }

            // Bomb pot counts as enabled whenever settings exist for it.
            if (pokerTableSetting.BombPotSettings != null)
            {
                bombPotViewModel.OptionChecked = true;
                bombPotViewModel.SetSettings(pokerTableSetting.BombPotSettings);
            }

            TeenPattiSettingMaximum.SetSettings(pokerTableSetting.TeenPattiGameParams);

            if (pokerTableSetting.TeenPattiGameParams != null)
            {
                BootAmount = pokerTableSetting.TeenPattiGameParams.BootAmount;
            }
        }

        /// <summary>
        /// Builds the attribute list from checked options. Re-straddle yields both Straddle and
        /// StraddleRestraddle. Run-it-twice adds RunItTwice and/or RunItThreeTimes only while its
        /// option is checked, and Boost and ButtonBlind come from this view model's own state.
        /// </summary>
        public override IReadOnlyList<PokerTableAttribute> GetPokerTableAttributes()
        {
            var pokerTableAttributes = new List<PokerTableAttribute>();

            if (straddleViewModel.OptionChecked || reStraddleViewModel.OptionChecked)
            {
                pokerTableAttributes.Add(PokerTableAttribute.Straddle);
            }

            if (reStraddleViewModel.OptionChecked)
            {
                pokerTableAttributes.Add(PokerTableAttribute.StraddleRestraddle);
            }

            if (flipoutViewModel.OptionChecked)
            {
                pokerTableAttributes.Add(PokerTableAttribute.Flipout);
            }

            if (allInOrFoldViewModel.OptionChecked)
            {
                pokerTableAttributes.Add(PokerTableAttribute.AllInOrFold);
            }

            if (runItTwiceViewModel.OptionChecked)
            {
                if (runItTwiceViewModel.RunItTwice)
                {
                    pokerTableAttributes.Add(PokerTableAttribute.RunItTwice);
                }

                if (runItTwiceViewModel.RunItThreeTimes)
                {
                    pokerTableAttributes.Add(PokerTableAttribute.RunItThreeTimes);
                }
            }

            if (isBoostMode)
            {
                pokerTableAttributes.Add(PokerTableAttribute.Boost);
            }

            if (ButtonBlind)
            {
                pokerTableAttributes.Add(PokerTableAttribute.ButtonBlind);
            }

            return pokerTableAttributes;
        }

        /// <summary>
        /// Writes the current state into the setting after the base class and game speed have saved
        /// theirs.
        /// </summary>
        public override void Save(PokerTableGroupSetting pokerTableSetting)
        {
            base.Save(pokerTableSetting);

            PokerChineseTableGameSpeedViewModel.Save(pokerTableSetting);
            pokerTableSetting.BlindPosition = BlindPosition;

            if (isBoostMode)
            {
                pokerTableSetting.MaxEntryPerPlayer = SelectedMaxEntry;
            }

            // The stake is cleared for games without stakes. A button blind stores only the upper
            // bound, for example (null, 10), and other games store (low, high).
            if (!IsStakesEnabled)
            {
                pokerTableSetting.Stake = null;
            }
            else if (ButtonBlind)
            {
                pokerTableSetting.Stake = new BLDecimalRange(null, HighStake);
            }
            else
            {
                pokerTableSetting.Stake = new BLDecimalRange(LowStakes, HighStake);
            }

            pokerTableSetting.Ante = anteViewModel.Ante;
            pokerTableSetting.BombPotSettings = bombPotViewModel.GetBombPotSettings();
            // Ante-for-all-mixed-games is saved only when the ante option itself is checked.
            pokerTableSetting.AnteForAllMixedGames = anteViewModel.OptionChecked && anteViewModel.AnteForAllMixedGames;

            // The upper buy-in bound is null for limited games or when it is left at 0. For
            // example, LowBuyIn 100 and HighBuyIn 0 is saved as (100, null).
            var highBuyIn = !IsLimitedGame && HighBuyIn != 0 ? (decimal?)HighBuyIn : default;

            pokerTableSetting.BuyIn = new BLDecimalRange(LowBuyIn, highBuyIn);
            // Speed values are held in seconds and converted to TimeSpan here.
            pokerTableSetting.ActionTimeout = TimeSpan.FromSeconds((double)PokerChineseTableGameSpeedViewModel.ActionTimeOutInSeconds);
            pokerTableSetting.InitialTimeBank = TimeSpan.FromSeconds((double)PokerChineseTableGameSpeedViewModel.TimeBankInSeconds);
            pokerTableSetting.AdditionalTimeBank = TimeSpan.FromSeconds((double)PokerChineseTableGameSpeedViewModel.AdditionalTimeBankInSeconds);
            pokerTableSetting.TeenPattiGameParams = TeenPattiSettingMaximum.GetSettings();
            pokerTableSetting.TeenPattiGameParams.BootAmount = BootAmount;
        }

        /// <summary>
        /// Returns the errors for one property name. Each block checks only its own property, so
        /// setters call Validate for dependent names to refresh their errors.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // The low stake must be above zero only when stakes apply, the blind is not a button
            // blind and the game is not Teen Patti.
            if (propertyName == nameof(LowStakes) && IsStakesEnabled && !ButtonBlind && !IsTeenPatti && LowStakes <= 0)
            {
                yield return new ValidationError(Resources.LOW_STAKE_CANT_BE_NEGATIVE);
            }

            // Without a button blind the high stake must be at least the low stake. With a button
            // blind only a positive high stake is required.
            if (propertyName == nameof(HighStake) && IsStakesEnabled)
            {
                if (!ButtonBlind && LowStakes > HighStake)
                {
                    yield return new ValidationError(Resources.HIGH_STAKE_CANT_BE_LESS_THAN_LOW_STAKE);
                }

                if (ButtonBlind && HighStake <= 0)
                {
                    yield return new ValidationError("High stake must be greater than 0");
                }
            }

            if (propertyName == nameof(LowBuyIn))
            {
                // The min buy-in floor is chosen by case: the ante when stakes are off, the high
                // stake for a button blind, otherwise the low stake, or for Teen Patti twice the
                // boot amount. For example, a boot amount of 50 needs a buy-in of at least 100.
                if (!IsStakesEnabled)
                {
                    if (LowBuyIn < anteViewModel.Ante)
                    {
                        yield return new ValidationError(Resources.MIN_BUYIN_MUST_BE_NOT_LESS_THAN_ANTE);
                    }
                }
                else if (ButtonBlind)
                {
                    if (LowBuyIn < HighStake)
                    {
                        yield return new ValidationError("Min buy-in must be greater than or equal to High stake");
                    }
                }
                else if (LowBuyIn < LowStakes && !IsTeenPatti)
                {
                    yield return new ValidationError(Resources.MIN_BUYIN_MUST_BE_NOT_LESS_THAN_LOW_STAKE);
                }
                else if (LowBuyIn < 2 * BootAmount && IsTeenPatti)
                {
                    yield return new ValidationError("The Buy-in must be two times greater than or equal to the Boot amount");
                }
            }

            // This check is skipped for limited games, whose upper bound is not saved.
            if (propertyName == nameof(HighBuyIn) && !IsLimitedGame && LowBuyIn > HighBuyIn)
            {
                yield return new ValidationError(Resources.MAX_BUYIN_MUST_BE_NOT_LESS_MAX_BUIYIN);
            }

            // Teen Patti needs a nonzero boot amount.
            if (propertyName == nameof(BootAmount) && IsTeenPatti && BootAmount == 0)
            {
                yield return new ValidationError("Boot amount required");
            }
        }

        /// <summary>
        /// Re-checks both buy-in bounds together, used after a game change alters the rules.
        /// </summary>
        private void ValidateBuyIn()
        {
            Validate(nameof(LowBuyIn));
            Validate(nameof(HighBuyIn));
        }

        /// <summary>
        /// Defaults the blind position to SmallBig, which also recomputes ButtonBlind and the ante
        /// through the BlindPosition setter. Max entry defaults only in boost mode.
        /// </summary>
        public override void SetDefault()
        {
            base.SetDefault();

            if (isBoostMode)
            {
                SelectedMaxEntry = DEFAULT_MAX_ENTRY;
            }

            PokerChineseTableGameSpeedViewModel.SetDefault();

            BlindPosition = blindPositionService.BlindPositionTypes.SmallBig;

            TeenPattiSettingMaximum.SetDefault();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Stores the new game and recomputes the game-dependent flags, then refreshes the ante
        /// requirement and buy-in errors under the new rules.
        /// </summary>
        public void GameChanged(string gameName, BLBaseClubGame pokerGame, BLBaseGUID gameType)
        {
            // Assigned first because UpdateIsAnteRequired and the ante calculation use it.
            selectedGame = (BLPokerGame)pokerGame;
            IsLimitedGame = service.LimitGameNames.Contains(gameName);

            var clubGameTypes = service.ClubGameTypes;
            IsStakesEnabled = !gameType.Equals(clubGameTypes.Turkish) && !gameType.Equals(clubGameTypes.Seka21);

            IsTeenPatti = gameType.Equals(clubGameTypes.TeenPatti);

            BlindPositionEnabled = blindPositionService.BlindPositionGameNames.Contains(gameName);

            // Games without a blind position choice are forced back to SmallBig, which clears
            // ButtonBlind through OnBlindPositionChanged.
            if (!BlindPositionEnabled)
            {
                BlindPosition = blindPositionService.BlindPositionTypes.SmallBig;
            }

            UpdateIsAnteRequired();
            ValidateBuyIn();
        }

        #endregion

        /// <summary>
        /// Opens the help page for button blind in poker tables on the service's web docs.
        /// </summary>
        private void OpenBlindPositionDocLink()
        {
            WebDocPages.DOCS_URL_POKER_TABLES_BUTTON_BLIND_START.Open(service.WebDocPageUrl);
        }
    }
}
