/*
 * Backs the shared create and edit windows for a bad beat jackpot. It exposes the fee structure,
 * requirement and payout fields the window binds to, validates them one property at a time, and
 * rebuilds the domain parts on save. A subclass must await Load, which fetches the
 * minimum-combination configuration per game type, before calling SetJackpot, because changing
 * GameType and the selected combination both look that configuration up. SetJackpot fills the
 * fields and nested view models from one BadBeatJackpot, and GetFeeStructure, GetRequirements and
 * GetPayoutSettings read them back. Load raises IsLoading here and leaves it for the subclass to
 * clear after SetJackpot has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.View {
	/// <summary>
	/// The common functionality for various view models, used in the
	/// "create new" and the "edit existing" bad beat jackpot windows.
	/// </summary>
	public abstract class BadBeatJackpotViewModel : AsyncSaveViewModel, IAsyncLoadViewModel {
		/// <summary>
		/// Kept for opening the help page and for building the table-stake payouts view model in
		/// SetJackpot.
		/// </summary>
		private readonly SessionContext context;
		protected readonly JackpotRepository repository;

		private decimal forEveryPot;
		private decimal paidJackPotFee;
		private decimal maxFee;
		private BLBaseGUID gameType;
		private bool isGameTypeReadOnly;
		private int minActivePlayers;
		private decimal minRake;
		/// <summary>
		/// Keyed by game type and filled by Load. Until then it is null, so setting GameType or a
		/// combination earlier fails.
		/// </summary>
		protected Dictionary<BLBaseGUID, BadBeatMinCombinationConfig> minCombinationsConfig;
		private bool pocketCardsInTop3OfFullHouse;
		/// <summary>
		/// Driven by the selected minimum combination in OnMinCombinationChanged, not by the stored
		/// jackpot.
		/// </summary>
		private bool canSetPocketCardsInTop3OfFullHouse;
		private bool differPayoutsByTableStake;
		/// <summary>
		/// Null until SetJackpot creates it, so GetPayoutSettings needs SetJackpot to have run
		/// first.
		/// </summary>
		private WalletRangedValuesViewModel payoutsByTableStakesViewModel;

		/// <summary>
		/// Creates a new instance of the BadBeatJackpotViewModel.
		/// </summary>
		/// <param name="operationType">The operation type, for which the window is used (create/edit).</param>
		/// <param name="context">The session context.</param>
		/// <param name="repository">The repository with data access methods.</param>
		protected BadBeatJackpotViewModel(OperationType operationType, SessionContext context, JackpotRepository repository) {
			this.context = context;
			this.repository = repository;
			OperationType = operationType;
			GeneralSettingsViewModel = new GeneralSettingsViewModel(operationType, context);
			// The selectable game types are read once, at construction, from the session's game
			// configuration.
			GameTypes = ComboUtils.GetGuidItemViewModels(context.SessionData.GamesConfig.BbjGameTypes);
			MinCombinationsViewModel = new CardCombinationsSingleSelectViewModel();
			// Every change of the selected minimum combination re-evaluates whether the
			// pocket-cards option may be set.
			MinCombinationsViewModel.SelectedItemChanged += OnMinCombinationChanged;
			PayoutPercentsViewModel = new PayoutPercentsViewModel();
			OpenHelpCommand = new DelegateCommand(OpenHelp);
		}

		/// <summary>
		/// Gets the operation type, for which the window is used (create/edit).
		/// </summary>
		public OperationType OperationType { get; }

		/// <summary>
		/// Tells whether the window is in edit mode.
		/// </summary>
		public bool IsEditMode => OperationType == OperationType.Edit;

		/// <summary>
		/// Gets the view model for editing the general jackpot settings.
		/// </summary>
		public GeneralSettingsViewModel GeneralSettingsViewModel { get; }

		#region FeeStructure

		public decimal ForEveryPot {
			get => forEveryPot;
			set => SetPropertyValue(ref forEveryPot, value);
		}

		public decimal PaidJackPotFee {
			get => paidJackPotFee;
			set => SetPropertyValue(ref paidJackPotFee, value);
		}

		public decimal MaxFee {
			get => maxFee;
			set => SetPropertyValue(ref maxFee, value);
		}

		#endregion FeeStructure

		#region Requirements

		public IReadOnlyList<GuidItemViewModel> GameTypes { get; }

		public BLBaseGUID GameType {
			get => gameType;
			set {
				// Only an actual change reloads the combination groups, so assigning the same game
				// type again leaves the current selection list alone.
				if (SetPropertyValue(ref gameType, value)) {
					OnGameTypeChanged();
				}
			}
		}

		public bool IsGameTypeReadOnly {
			get => isGameTypeReadOnly;
			set => SetPropertyValue(ref isGameTypeReadOnly, value);
		}

		public int MinActivePlayers {
			get => minActivePlayers;
			set => SetPropertyValue(ref minActivePlayers, value);
		}

		public decimal MinRake {
			get => minRake;
			set => SetPropertyValue(ref minRake, value);
		}

		public CardCombinationsSingleSelectViewModel MinCombinationsViewModel { get; }

		public bool PocketCardsInTop3ofFullHouse {
			get => pocketCardsInTop3OfFullHouse;
			set => SetPropertyValue(ref pocketCardsInTop3OfFullHouse, value);
		}

		public bool CanSetPocketCardsInTop3ofFullHouse {
			get => canSetPocketCardsInTop3OfFullHouse;
			set => SetPropertyValue(ref canSetPocketCardsInTop3OfFullHouse, value);
		}

		#endregion Requirements

		#region PayoutSettings

		public PayoutPercentsViewModel PayoutPercentsViewModel { get; }

		public bool DifferPayoutsByTableStake {
			get => differPayoutsByTableStake;
			set => SetPropertyValue(ref differPayoutsByTableStake, value);
		}

		public WalletRangedValuesViewModel PayoutsByTableStakesViewModel {
			get => payoutsByTableStakesViewModel;
			private set => SetPropertyValue(ref payoutsByTableStakesViewModel, value);
		}

		#endregion PayoutSettings

		/// <summary>
		/// Gets the command for opening the help.
		/// </summary>
		public ICommand OpenHelpCommand { get; }

		/// <summary>
		/// Fills minCombinationsConfig, and ToDictionary throws if two entries share a game type.
		/// IsLoading stays set because the overriding method still has to populate the fields
		/// before clearing it.
		/// </summary>
		public virtual async Task Load() {
			IsLoading = true;
			ListCallResult<BadBeatMinCombinationConfig> callResult = await repository.GetBadBeatMinCombinationsConfig();
			minCombinationsConfig = callResult.Value.ToDictionary(config => config.GameType);
		}

		/// <summary>
		/// GameType is set before the combination key because its setter loads that type's
		/// combination groups, and the combination handler looks up the current GameType. The
		/// pocket-cards flag is assigned after the combination. Each call creates a fresh
		/// table-stake payouts view model from the stored payouts.
		/// </summary>
		protected void SetJackpot(BadBeatJackpot jackpot) {
			GeneralSettingsViewModel.SetSettings(jackpot.GeneralSettings);
			FeeStructure feeStructure = jackpot.FeeStructure;
			ForEveryPot = feeStructure.ForEveryPot;
			PaidJackPotFee = feeStructure.PaidJackpotFee;
			MaxFee = feeStructure.MaxFee;
			Requirements requirements = jackpot.Requirements;
			GameType = requirements.GameTypeId;
			MinActivePlayers = requirements.MinActivePlayers;
			MinRake = requirements.MinRake;
			MinCombinationsViewModel.SelectedKey = requirements.MinCombinationId;
			PocketCardsInTop3ofFullHouse = requirements.PocketCardsInTop3ofFullHouse;
			PayoutSettings payoutSettings = jackpot.PayoutSettings;
			PayoutPercentsViewModel.SetPercents(payoutSettings.Percents);
			DifferPayoutsByTableStake = payoutSettings.DifferPayoutsByTableStake;
			PayoutsByTableStakesViewModel = new WalletRangedValuesViewModel(payoutSettings.Payouts, context) {
				RangeColumnHeader = "Table high stake"
			};
		}

		protected FeeStructure GetFeeStructure() => new FeeStructure(ForEveryPot, PaidJackPotFee, MaxFee);

		/// <summary>
		/// The combination id is whatever key the single-select view model currently holds.
		/// </summary>
		protected Requirements GetRequirements() => new Requirements(
			GameType, MinActivePlayers, MinRake, MinCombinationsViewModel.SelectedKey, PocketCardsInTop3ofFullHouse);

		/// <summary>
		/// Collects both the percents and the per-stake payouts, whatever the value of
		/// DifferPayoutsByTableStake.
		/// </summary>
		protected PayoutSettings GetPayoutSettings() {
			PayoutPercents percents = PayoutPercentsViewModel.GetPercents();
			WalletRangedValues payouts = PayoutsByTableStakesViewModel.GetWalletRangedValues();
			return new PayoutSettings(percents, DifferPayoutsByTableStake, payouts);
		}

		/// <summary>
		/// Called per property name. Each check applies only to its own property, and a valid value
		/// yields no error. Fee minimums and the player range come from FeeStructure and
		/// Requirements constants. MinRake may be zero but not negative.
		/// </summary>
		protected override IEnumerable<ValidationError> ValidateProperty(string propertyName) {
			if (propertyName == nameof(ForEveryPot) && ForEveryPot < FeeStructure.ForEveryPotMinValue) {
				yield return new ValidationError(
					$"Value must be greater than or equal to {FeeStructure.ForEveryPotMinValue}");
			}
			if (propertyName == nameof(PaidJackPotFee) && PaidJackPotFee < FeeStructure.PaidJackpotFeeMinValue) {
				yield return new ValidationError("Value must be positive");
			}
			if (propertyName == nameof(MaxFee) && MaxFee < FeeStructure.MaxFeeMinValue) {
				yield return new ValidationError("Value must be positive");
			}
			if (propertyName == nameof(MinActivePlayers) &&
			    MinActivePlayers is < Requirements.MinActivePlayersMinValue or > Requirements.MinActivePlayersMaxValue) {
				yield return new ValidationError("Value must be between 2 and 10");
			}
			if (propertyName == nameof(MinRake) && MinRake < decimal.Zero) {
				yield return new ValidationError("Value can't be negative");
			}
		}

		/// <summary>
		/// Replaces the combination groups with those of the new game type. The dictionary lookup
		/// throws if that type has no entry in the loaded configuration.
		/// </summary>
		private void OnGameTypeChanged() {
			MinCombinationsViewModel.SetCombinationGroups(minCombinationsConfig[GameType].CombinationGroups);
		}

		/// <summary>
		/// Looks the combination up under the current game type. Only an explicit true enables the
		/// pocket-cards option. Otherwise the flag is also forced to false, so a disallowed value
		/// does not reach GetRequirements.
		/// </summary>
		private void OnMinCombinationChanged(BLBaseGUID minCombinationId) {
			Combination combination = minCombinationsConfig[GameType].Combinations[minCombinationId];
			CanSetPocketCardsInTop3ofFullHouse = combination.CanSetPocketCardsInTop3ofFullHouse == true;
			if (!CanSetPocketCardsInTop3ofFullHouse) {
				PocketCardsInTop3ofFullHouse = false;
			}
		}

		/// <summary>
		/// Opens the bad beat help page, passing the session's web documentation URL.
		/// </summary>
		private void OpenHelp() {
			WebDocPages.DOCS_URL_BBJ_START.Open(context.WebDocPageUrl);
		}
	}
}
