/*
 * Drives the window that distributes prizes of a canceled tournament. Load fetches the state from
 * the repository, fills the type, name, HTML memo and allowed rule list, picks a default rule, and
 * preloads the hiding period from the timeout service. Choosing a rule through RuleChangedCommand
 * creates, caches and loads a rule-specific view model, whose config feeds both the payout preview
 * and Save. Save sends the rule, its config, the hiding period in minutes and the lobby flag to
 * the repository. Rule view models are built from the state that Load stores, so one chosen before
 * a successful load gets null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.TextSources;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.CanceledPlayers.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TournamentState;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.History;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Cancel;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using CanceledTournamentRepository = Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.CanceledTournamentRepository;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.View
{
	#region View model

	internal class DistributePrizesViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
	{
		#region Private constants

		/// <summary>
		/// Holds one rule view model per rule, so switching back to a rule shows the same instance
		/// with its edits and does not load it again.
		/// </summary>
		private readonly IDictionary<PrizesDistributionRule, RuleViewModel> ruleViewModelDictionary = new Dictionary<PrizesDistributionRule, RuleViewModel>();

		#endregion // Private constants

		#region Private fields

		private readonly BLBaseGUID tournamentId;
		private readonly CanceledTournamentRepository repository;
		private readonly TournamentRepository tournamentRepository;

		private readonly DistributePrizesData data;
		private readonly RuleViewModelFactory factory;

		/// <summary>
		/// Set only by SetState after a successful load; passed to the factory for each new rule
		/// view model.
		/// </summary>
		private CanceledTournamentState tournamentState;

		private string tournamentType;
		private string tournamentName;
		private string tournamentStateHtml;

		private ObservableCollection<ItemViewModel<PrizesDistributionRule>> rulesList;
		private PrizesDistributionRule? selectedRule;
		private RuleViewModel ruleViewModel;

		private bool tournamentIsVisible;
		private bool tournamentIsHidden;

		private bool showInLobby;
		/// <summary>
		/// Period counts units of periodType; GetMinutesBeforeHiding turns the pair into minutes.
		/// </summary>
		private int period;
		private DatePeriod periodType;

		#endregion // Private fields

		#region Constructors

		public DistributePrizesViewModel(
			BLBaseGUID tournamentId,
			CanceledTournamentRepository repository,
			TournamentRepository tournamentRepository,
			DistributePrizesData data,
			RuleViewModelFactory factory,
			Action openSettingAction,
			bool openSettingEnabled)
		{
			this.tournamentId = tournamentId;
			this.repository = repository;
			this.tournamentRepository = tournamentRepository;
			this.data = data;
			this.factory = factory;

			OpenDocLinkCommand = new DelegateCommand(OpenDocLink);
			ViewPayoutsCommand = new DelegateCommand(ViewPayouts);
			RuleChangedCommand = new AsyncCommand(RuleChanged);
			// Whether settings can be opened is fixed at construction; the same flag is exposed as
			// ViewSettingEnabled.
			ViewSettingCommand = new DelegateCommand(openSettingAction, () => openSettingEnabled);

			ViewSettingEnabled = openSettingEnabled;

			// Offers the three units that GetMinutesBeforeHiding supports; any other unit makes it
			// throw.
			PeriodTypeList = ComboUtils.GetItemViewModels(
				(IReadOnlyDictionary<DatePeriod, string>)new Dictionary<DatePeriod, string>
				{
					[DatePeriod.Minute] = "Minutes",
					[DatePeriod.Hour] = "Hours",
					[DatePeriod.Day] = "Days",
				}
			);
		}

		#endregion // Constructors

		#region Public properties

		public string TournamentType
		{
			get => tournamentType;
			set => this.SetPropertyValue(ref tournamentType, value);
		}

		public string TournamentName
		{
			get => tournamentName;
			set => this.SetPropertyValue(ref tournamentName, value);
		}

		public string TournamentStateHtml
		{
			get => tournamentStateHtml;
			set => this.SetPropertyValue(ref tournamentStateHtml, value);
		}

		public ObservableCollection<ItemViewModel<PrizesDistributionRule>> RulesList
		{
			get => rulesList;
			set => this.SetPropertyValue(ref rulesList, value);
		}

		public PrizesDistributionRule? SelectedRule
		{
			get => selectedRule;
			set => this.SetPropertyValue(ref selectedRule, value);
		}

		public RuleViewModel RuleViewModel
		{
			get => ruleViewModel;
			set => this.SetPropertyValue(ref ruleViewModel, value);
		}

		public AsyncCommand RuleChangedCommand
		{ get; }

		public ICommand OpenDocLinkCommand
		{ get; }

		public ICommand ViewPayoutsCommand
		{ get; }

		public ICommand ViewSettingCommand
		{ get; }

		public bool ViewSettingEnabled
		{ get; }

		public bool TournamentIsVisible
		{
			get => tournamentIsVisible;
			set => this.SetPropertyValue(ref tournamentIsVisible, value);
		}

		public bool TournamentIsHidden
		{
			get => tournamentIsHidden;
			set => this.SetPropertyValue(ref tournamentIsHidden, value);
		}

		public bool ShowInLobby
		{
			get => showInLobby;
			set => this.SetPropertyValue(ref showInLobby, value);
		}

		public int Period
		{
			get => period;
			set => this.SetPropertyValue(ref period, value);
		}

		public DatePeriod PeriodType
		{
			get => periodType;
			set => this.SetPropertyValue(ref periodType, value);
		}

		public ICollection<ItemViewModel<DatePeriod>> PeriodTypeList
		{ get; }

		#endregion // Public properties

		#region IAsyncLoadViewModel

		public async Task Load()
		{
			// IsLoading is cleared after the try/catch, so it is reset whether loading succeeds or
			// throws.
			IsLoading = true;

			try
			{
				var result = await repository.GetState(tournamentId);
				if (result.IsLoaded)
				{
					// Single throws unless exactly one state comes back; the exception goes to the
					// catch below and skips the timeout and error steps.
					SetState(result.Objects.Cast<CanceledTournamentState>().Single());
				}

				// Runs even when the state was not loaded, so the hiding period is always
				// prefilled; the timeout is read as minutes, e.g. 30 gives Period 30 with
				// PeriodType Minute.
				var visibilityTimeout = await new CanceledTournamentTimeoutService(tournamentRepository).GetShowCanceledTournamentsTimeout();

				Period = visibilityTimeout;
				PeriodType = DatePeriod.Minute;

				// Logic errors are shown after the fields are filled, whether or not the state
				// loaded.
				if (result.LogicErrors.Any())
				{
					GUIUtils.ShowLogicErrorMessages(result.LogicErrors);
				}
			}
			catch (Exception ex)
			{
				MessageHelper.ProcessError(ex);
			}

			IsLoading = false;
		}

		#endregion // IAsyncLoadViewModel

		#region Private operations

		private void SetState(CanceledTournamentState state)
		{
			tournamentState = state;

			// This indexer, and the rule-name indexer below, throw if the tournament type or an
			// allowed rule has no name in the shared data.
			TournamentType = data.TournamentTypeNames[state.TourneyType];
			TournamentName = state.Caption;
			TournamentStateHtml = TextSourceFormatter.Format(state.MemoText);
			RulesList = ComboUtils.GetItemViewModels((IDictionary<PrizesDistributionRule, string>)state.AllowedDistributionRules.ToDictionary(rule => rule, rule => data.RuleNames[rule]));

			// Default rule: TicketsForSurviving payouts get ReturnContributions whatever the prize
			// zone; otherwise LowestPrizeRestByChips once the prize zone is reached, else
			// HalfEquallyHalfByChips.
			if (state.PayoutStructureType == PayoutTable.PayoutStructureType.TicketsForSurviving)
			{
				SelectedRule = PrizesDistributionRule.ReturnContributions;
			}
			else if (state.PrizeZoneIsReached)
			{
				SelectedRule = PrizesDistributionRule.LowestPrizeRestByChips;
			}
			else
			{
				SelectedRule = PrizesDistributionRule.HalfEquallyHalfByChips;
			}

			// The two flags are tested separately, so a Visibility that is neither true nor false
			// leaves both cleared.
			TournamentIsVisible = state.Visibility == true;
			TournamentIsHidden = state.Visibility == false;
		}

		private async Task RuleChanged()
		{
			if (!SelectedRule.HasValue)
			{
				return;
			}

			var selectedRuleValue = SelectedRule.Value;
			// A cached rule view model is shown as it is; only a newly created one is loaded
			// below.
			if (ruleViewModelDictionary.ContainsKey(selectedRuleValue))
			{
				RuleViewModel = ruleViewModelDictionary[selectedRuleValue];
				return;
			}

			RuleViewModel = factory.CreateViewModel(selectedRuleValue, tournamentState);
			// Stored before Load, so switching away and back during loading reuses this instance
			// instead of creating another.
			ruleViewModelDictionary[selectedRuleValue] = RuleViewModel;

			IsLoading = true;
			await RuleViewModel.Load();
			IsLoading = false;
		}

		#endregion // Private operations

		#region Override

		protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
		{
			if (propertyName == nameof(Period))
			{
				// Zero or negative periods fail validation; ViewPayouts checks this through
				// Validate before opening the preview.
				if (Period <= 0)
				{
					yield return new ValidationError("Value must be positive");
				}
			}
		}

		protected override async Task Save()
		{
			if (!SelectedRule.HasValue)
			{
				return;
			}

			try
			{
				// The config comes from the selected rule's view model and the period is converted
				// to minutes; an unsupported unit throws inside this try and is reported by
				// ProcessError.
				var args = new DistributePrizesArgs(tournamentId, SelectedRule.Value, RuleViewModel.CreateConfig(), GetMinutesBeforeHiding(), ShowInLobby);
				var result = await repository.DistributePrizes(args);

				// Reports success only when the repository result is loaded.
				OnSave(result.IsLoaded);
			}
			catch (Exception ex)
			{
				MessageHelper.ProcessError(ex);
			}
		}

		private int GetMinutesBeforeHiding()
		{
			// Worked values: Period 3 with Hour gives 180 and Period 2 with Day gives 2880; the
			// double minutes are cast to int.
			switch (PeriodType)
			{
				case DatePeriod.Minute:
					return Period;
				case DatePeriod.Hour:
					return (int)TimeSpan.FromHours(Period).TotalMinutes;
				case DatePeriod.Day:
					return (int)TimeSpan.FromDays(Period).TotalMinutes;
				default:
					throw new TorsatraException($"Unsupported date period: {PeriodType}");
			}
		}

		private void OpenDocLink()
		{
			// Opens the help page for the selected rule; with no rule selected, the null value
			// falls to default and throws.
			switch (SelectedRule)
			{
				case PrizesDistributionRule.HalfEquallyHalfByChips:
				{
					WebDocPages.DOCS_URL_POLICY_RULE_EQUALLY_50_BY_CHIPS.Open(data.WebDocPageUrl);
					break;
				}
				case PrizesDistributionRule.ReturnContributions:
				{
					WebDocPages.DOCS_URL_POLICY_RULE_RETURN_CONTRIBUTIONS.Open(data.WebDocPageUrl);
					break;
				}
				case PrizesDistributionRule.LowestPrizeRestByChips:
				{
					WebDocPages.DOCS_URL_POLICY_RULE_LOWEST_PRIZE_REST_BY_CHIPS.Open(data.WebDocPageUrl);
					break;
				}
				case PrizesDistributionRule.TakePrizePoolToHouse:
				{
					WebDocPages.DOCS_URL_POLICY_RULE_TAKE_PRIZE_POOL_TO_HOUSE.Open(data.WebDocPageUrl);
					break;
				}
				case PrizesDistributionRule.TicketToAll:
				{
					WebDocPages.DOCS_URL_POLICY_RULE_TICKET_TO_ALL.Open(data.WebDocPageUrl);
					break;
				}
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void ViewPayouts()
		{
			// Validation runs first, so a non-positive period blocks the preview.
			if (!Validate())
			{
				return;
			}

			if (!SelectedRule.HasValue)
			{
				return;
			}

			// Opens a non-modal preview built from the current rule config, sharing the repository
			// and display data with this window.
			var window = new CanceledPlayersWindow(new CanceledPlayersViewModel(TournamentName, repository, tournamentId, SelectedRule.Value, RuleViewModel.CreateConfig(), data));
			window.Show();
		}

		#endregion // Override
	}

	#endregion // View model
}
