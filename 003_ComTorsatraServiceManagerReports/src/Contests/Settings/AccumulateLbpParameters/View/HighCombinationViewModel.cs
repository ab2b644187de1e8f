/*
 * Edits high-hand accumulate contest parameters. SetData must run first, because GameTypeChanged,
 * OpenRewards and SetParameters all index the per-game-type configs it stores. Reward rows are
 * kept per game type in a dictionary: the first selection of a type fills it with default rows,
 * and later selections reuse whatever is stored. The rewards form runs non-modally and sends
 * edited rows back through the messenger. The multipliers window replaces the wallet multipliers
 * when its Saved event fires. Save assembles the parameters from the current selection and
 * attaches multipliers only when the per-stake option is on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.View
{
	internal class HighCombinationViewModel : CombinationContestParametersViewModel
	{
		private readonly IMessenger messenger;
		private IReadOnlyDictionary<BLBaseGUID, HclGameTypeConfig> configs;
		private bool differRewardByTableStakes;
		private bool mustIncludeCards;
		private bool mustIncludeCardsVisible;
		private bool playerMustGoToShowdown;
		private readonly BLClubGameTypes clubGameTypes;
		private readonly SessionContext context;
		private WalletRangedValues walletPointsMultipliers;

		/// <summary>
		/// Five starting ranges for the wallet multipliers, used until SetParameters replaces them
		/// through WithRanges.
		/// </summary>
		private readonly RangedValue[] defaultMultipliers =
		{
			new RangedValue(0.01m, 1), new RangedValue(0.1m, 2), new RangedValue(1, 3), new RangedValue(10, 4),
			new RangedValue(100, 5)
		};

		private readonly IDictionary<BLBaseGUID, IReadOnlyList<CombinationsAndRewardsTableRow>> combinationsAndRewardsTableRowsByGameTypes;

		public HighCombinationViewModel(TablesFilterViewModel tablesFilterViewModel, AccessRuleSingleSelectionViewModel playersFilterViewModel, IMessenger messenger, SessionContext context)
			: base(tablesFilterViewModel, playersFilterViewModel)
		{
			this.messenger = messenger;
			this.clubGameTypes = context.Constants.ClubGameTypes;
			this.context = context;
			// The handler is registered for the lifetime of this view model. Each rewards form
			// created in OpenRewards receives the same messenger instance.
			messenger.Register<CombinationsAndRewardsChangedMessage>(this, OnSaveCombinationsAndRewards);
			walletPointsMultipliers = new WalletRangedValues(defaultMultipliers, new PositiveValueSpecification(), context);
			combinationsAndRewardsTableRowsByGameTypes = new Dictionary<BLBaseGUID, IReadOnlyList<CombinationsAndRewardsTableRow>>();

			ChangeGameTypeCommand = new DelegateCommand(GameTypeChanged);
			OpenMultipliersCommand = new DelegateCommand(OpenMultipliers);
			OpenRewardsCommand = new DelegateCommand(OpenRewards);
		}

		public ICommand ChangeGameTypeCommand { get; }

		public ICommand OpenMultipliersCommand { get; }

		public ICommand OpenRewardsCommand { get; }

		public bool DifferRewardByTableStakes
		{
			get => differRewardByTableStakes; set { SetPropertyValue(ref differRewardByTableStakes, value); }
		}

		public bool MustIncludeCards
		{
			get => mustIncludeCards; set { SetPropertyValue(ref mustIncludeCards, value); }
		}

		public bool MustIncludeCardsVisible
		{
			get => mustIncludeCardsVisible; set { SetPropertyValue(ref mustIncludeCardsVisible, value); }
		}

		public bool PlayerMustGoToShowdown
		{
			get => playerMustGoToShowdown; set { SetPropertyValue(ref playerMustGoToShowdown, value); }
		}

		/// <summary>
		/// Indexing throws KeyNotFoundException if the selected game type has no rows yet.
		/// GameTypeChanged or SetParameters must therefore add an entry before OpenRewards or Save
		/// reads this property.
		/// </summary>
		private IReadOnlyList<CombinationsAndRewardsTableRow> CombinationsAndRewards
		{
			get => combinationsAndRewardsTableRowsByGameTypes[SelectedGameType];
			set => combinationsAndRewardsTableRowsByGameTypes[SelectedGameType] = value;
		}

		public override WebDocPage DocLink => WebDocPages.DOCS_URL_CONTESTS_HCL_START;

		private void OpenMultipliers()
		{
			var viewModel = new PointsMultipliersViewModelFactory(context).Hcl(walletPointsMultipliers, IsReadOnly);
			// The window is shown non-modally, so the multipliers field changes later, when the
			// user saves. It does not change here.
			viewModel.Saved += s => walletPointsMultipliers = viewModel.GetPointsMultipliers();
			var view = new PointsMultipliersWindow(viewModel);
			view.Show();
		}

		private void GameTypeChanged()
		{
			var gameTypeConfig = configs[SelectedGameType];
			// Defaults are built only on the first visit to a game type, so rows edited for that
			// type survive a switch away and back.
			if (!combinationsAndRewardsTableRowsByGameTypes.ContainsKey(SelectedGameType))
			{
				var isTeenPatti = SelectedGameType.Equals(clubGameTypes.TeenPatti);
				var combinationIds = new List<BLBaseGUID>(gameTypeConfig.Combinations.Keys);
				combinationsAndRewardsTableRowsByGameTypes.Add(SelectedGameType, InitCombinationsAndRewards(combinationIds, isTeenPatti));
			}

			MustIncludeCardsVisible = gameTypeConfig.ShowBothPocketCardsFlag;
		}

		/// <summary>
		/// Each row's fold and win points equal its 1-based position, following the enumeration
		/// order of the config's combination keys. Loss points also equal the position, except that
		/// the last row gets null unless the game is Teen Patti. With three combinations, a
		/// non-Teen Patti game gives (1,1,1), (2,2,2), (3,null,3), while Teen Patti gives (3,3,3)
		/// for the last row. An empty list gives no rows.
		/// </summary>
		private static IReadOnlyList<CombinationsAndRewardsTableRow> InitCombinationsAndRewards(IReadOnlyList<BLBaseGUID> combinationIds, bool isTeenPatti)
		{
			var combinationsAndRewardsTableRows = new List<CombinationsAndRewardsTableRow>();
			var index = 0;
			var count = combinationIds.Count;
			foreach (var combinationId in combinationIds)
			{
				index++;
				var pointsForLoss = !isTeenPatti && index == count ? default(int?) : index;
				var combinationsAndRewardsTableRow = new CombinationsAndRewardsTableRow(combinationId)
				{
					PointsForFold = index,
					PointsForLoss = pointsForLoss,
					PointsForWin = index
				};
				combinationsAndRewardsTableRows.Add(combinationsAndRewardsTableRow);
			}

			return combinationsAndRewardsTableRows;
		}

		/// <summary>
		/// A new table view model is created on every open and initialised with the stored rows of
		/// the selected type, so a cancelled form leaves those rows as they were.
		/// </summary>
		private void OpenRewards()
		{
			var gameTypeConfig = configs[SelectedGameType];

			var viewModel = new CombinationsAndRewardsTableViewModel(messenger);
			viewModel.Init(CombinationsAndRewards, gameTypeConfig.Combinations, gameTypeConfig.GameType);

			var combinationsAndRewardsForm = new CombinationsAndRewardsForm(viewModel, clubGameTypes);

			if (IsReadOnly)
			{
				combinationsAndRewardsForm.SetReadonly();
			}

			combinationsAndRewardsForm.Show();
		}

		/// <summary>
		/// The message carries no game type, so its rows are filed under whichever game type is
		/// selected when it arrives.
		/// </summary>
		private void OnSaveCombinationsAndRewards(CombinationsAndRewardsChangedMessage combinationsAndRewardsChangedMessage)
		{
			CombinationsAndRewards = combinationsAndRewardsChangedMessage.CombinationsAndRewardsTableRows;
		}

		/// <summary>
		/// The combo items are keyed by game type id and show each config's GameTypeName.
		/// </summary>
		public override void SetData(ContestEditorConfig contestEditorConfig)
		{
			configs = contestEditorConfig.HclGameTypeConfigs;
			var gameTypeById = configs.ToDictionary(pair => pair.Key, pair => pair.Value.GameTypeName);
			GameTypes = ComboUtils.GetGuidItemViewModels(gameTypeById);
		}

		public override void SetDefault(ContestSettingBean bean)
		{
			base.SetDefault(bean);
			MustIncludeCards = true;
			PlayerMustGoToShowdown = true;
			DifferRewardByTableStakes = true;
			MinRake = 0.01m;
		}

		/// <summary>
		/// The cast throws InvalidCastException for any other parameters type.
		/// </summary>
		public override void SetParameters(ContestSettingParameters contestSettingParameters)
		{
			var highHandAccumulateLbpContestSettingParameters = (HighHandAccumulateLbpContestSettingParameters)contestSettingParameters;
			// The rows are stored before the game type is selected. If GameTypeChanged then runs
			// for this type, it finds the key and keeps these rows instead of building defaults.
			combinationsAndRewardsTableRowsByGameTypes[highHandAccumulateLbpContestSettingParameters.GameType] = highHandAccumulateLbpContestSettingParameters.CombinationsAndRewards;
			SelectedGameType = highHandAccumulateLbpContestSettingParameters.GameType;
			MinThreeActivePlayers = highHandAccumulateLbpContestSettingParameters.MinThreeActivePlayers;
			MinRake = highHandAccumulateLbpContestSettingParameters.MinRake;
			PlayerMustGoToShowdown = highHandAccumulateLbpContestSettingParameters.PlayerMustWentToShowdown;
			MustIncludeCardsVisible = configs[highHandAccumulateLbpContestSettingParameters.GameType].ShowBothPocketCardsFlag;
			MustIncludeCards = highHandAccumulateLbpContestSettingParameters.CombinationMustIncludeBothPocketCards;
			// The per-stake option is switched on exactly when the loaded settings contain at
			// least one multiplier.
			DifferRewardByTableStakes = highHandAccumulateLbpContestSettingParameters.PointsMultipliers.Any();
			walletPointsMultipliers = walletPointsMultipliers.WithRanges(highHandAccumulateLbpContestSettingParameters.PointsMultipliers);
		}

		public override ContestSettingParameters Save()
		{
			var hclContestSettingParameters = new HighHandAccumulateLbpContestSettingParameters(
				gameType: SelectedGameType,
				combinationsAndRewards: CombinationsAndRewards,
				minThreeActivePlayers: MinThreeActivePlayers,
				minRake: MinRake)
			{
				PlayerMustWentToShowdown = PlayerMustGoToShowdown,
				CombinationMustIncludeBothPocketCards = MustIncludeCards
			};

			// When the option is off, no multipliers are attached, even if the wallet still holds
			// ranges.
			if (DifferRewardByTableStakes)
			{
				hclContestSettingParameters.SetPointsMultipliers(walletPointsMultipliers.Ranges);
			}

			return hclContestSettingParameters;
		}

		/// <summary>
		/// For MinRake, a value of exactly 0 yields one error. This override yields nothing for any
		/// other property.
		/// </summary>
		protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
		{
			if (propertyName == nameof(MinRake) && MinRake == 0) yield return new ValidationError("Min rake must be positive", false);
		}
	}
}
