/*
 * Backs the general tab of a live tournament setting editor: it binds the game, currency wallet,
 * buy-in, prize pool, per-language captions and descriptions, tags and Teen Patti limits, and
 * copies them to and from a BLBaseTournamentSetting. Load must run first, because it reads the
 * read-only and edit flags from the bean, fills the wallet list, subscribes SetGames to the bean's
 * wallet event and builds the language rows and their comparer. SetTournamentSetting then supplies
 * the setting that Init reads and Save writes, while SetDefault picks the bean's default wallet
 * instead. Choosing a wallet updates MoneyFormat and raises the bean's WalletChanged callback with
 * the current game, and choosing a game sets TournamentType and raises TournamentTypeChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.LocalizedText;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game.TeenPattiSettingMaximum;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Tokens;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.General {
	internal class LiveTournamentSettingGeneralViewModel : BaseValidateViewModel {
		private readonly LiveTournamentSettingBean bean;
		private readonly ServerFormatProvider provider;

		private decimal buyIn;

		private LocalizedTextComparer comparer;
		private bool gamesIsReadOnly;
		private bool isEditable;
		private ObservableCollection<LocalizedParametersViewModel> localizedTextViewModels;
		private IMoneyFormat moneyFormat;
		private decimal prizePool;
		private LocalizedTextViewModel selectedLocalizedTextViewModel;
		private BLBaseTournamentSetting tournamentSetting;
		private TournamentType tournamentType;

		private bool isSatellite;
		private TeenPattiSettingMaximumViewModel teenPattiSettingMaximum;
		private bool teenPattiSettingMaximumVisibility;
		private bool tagsVisible;

		/// <summary>
		/// The selection handlers are attached here, but both selectors start empty: Load fills the
		/// wallets, and the games arrive through SetGames when the bean raises OnWalletChanged.
		/// </summary>
		public LiveTournamentSettingGeneralViewModel(ServerFormatProvider provider, LiveTournamentSettingBean bean) {
			this.provider = provider;
			this.bean = bean;

			GameSelectionSingleSelectViewModel = new GameTypeSingleSelectViewModel();
			GameSelectionSingleSelectViewModel.SelectedItemChanged += OnGameSelected;

			TokenViewModel = new TokenViewModel();

			CurrencySingleSelectViewModel = new CurrencySingleSelectViewModel();
			CurrencySingleSelectViewModel.SelectedItemChanged += OnSelectedPocketWallet;

			TeenPattiSettingMaximum = new TeenPattiSettingMaximumViewModel(bean.WebDocPageUrl);
		}

		PocketWalletCategories PocketWalletCategories => bean.PocketWalletCategories;

		BLTournamentBreakType TournamentBreakType => bean.TournamentBreakTypes;

		/// <summary>
		/// SetCurrencyFormat dereferences this without a check, so a wallet must be selected
		/// whenever the currency selector reports a change.
		/// </summary>
		private PocketWallet SelectedPocketWallet => CurrencySingleSelectViewModel.SelectedKey;

		public CurrencySingleSelectViewModel CurrencySingleSelectViewModel {
			get;
		}


		public bool IsEditable {
			get => isEditable;
			set => SetPropertyValue(ref isEditable, value);
		}

		public decimal BuyIn {
			get => buyIn;
			set => SetPropertyValue(ref buyIn, value);
		}


		public decimal PrizePool {
			get => prizePool;
			set => SetPropertyValue(ref prizePool, value);
		}

		public IMoneyFormat MoneyFormat {
			get => moneyFormat;
			private set => SetPropertyValue(ref moneyFormat, value);
		}

		public bool GamesIsReadOnly {
			get => gamesIsReadOnly;
			set => SetPropertyValue(ref gamesIsReadOnly, value);
		}

		public bool IsSatellite {
			get => isSatellite;
			set => SetPropertyValue(ref isSatellite, value);
		}

		public TournamentType TournamentType {
			get => tournamentType;
			set => SetPropertyValue(ref tournamentType, value);
		}

		public GameTypeSingleSelectViewModel GameSelectionSingleSelectViewModel {
			get;
		}

		private string GameName {
			get => GameSelectionSingleSelectViewModel.SelectedKey;
			set => GameSelectionSingleSelectViewModel.SelectedKey = value;
		}

		public ObservableCollection<LocalizedParametersViewModel> LocalizedTextViewModels {
			get => localizedTextViewModels;
			set => SetPropertyValue(ref localizedTextViewModels, value);
		}


		public LocalizedTextViewModel SelectedLocalizedTextViewModel {
			get => selectedLocalizedTextViewModel;
			set => SetPropertyValue(ref selectedLocalizedTextViewModel, value);
		}

		public TokenViewModel TokenViewModel {
			get;
		}

		public TeenPattiSettingMaximumViewModel TeenPattiSettingMaximum {
			get => teenPattiSettingMaximum;
			set => SetPropertyValue(ref teenPattiSettingMaximum, value);
		}

		public bool TeenPattiSettingMaximumVisibility {
			get => teenPattiSettingMaximumVisibility;
			set => SetPropertyValue(ref teenPattiSettingMaximumVisibility, value);
		}

		public bool TagsVisible {
			get => tagsVisible;
			set => SetPropertyValue(ref tagsVisible, value);
		}

		/// <summary>
		/// MoneyFormat is updated before the bean's WalletChanged callback runs, so anything that
		/// callback triggers already sees the new wallet's format.
		/// </summary>
		private void OnSelectedPocketWallet(PocketWallet pocketWallet) {
			SetCurrencyFormat();

			OnWalletChanged(pocketWallet);
		}

		private void SetCurrencyFormat() {
			MoneyFormat = provider.GetWalletFormat(SelectedPocketWallet.Pocket, SelectedPocketWallet.Wallet);
		}

		/// <summary>
		/// The tag list is passed on only when the bean's tags feature is on; otherwise the data is
		/// ignored.
		/// </summary>
		public void SetData(IReadOnlyList<string> tournamentSettingData) {
			if (bean.TagsFeatureEnabled) {
				TokenViewModel.SetTags(tournamentSettingData);
			}
		}

		/// <summary>
		/// Every language row built in Load calls this through NameChanged, so names are checked
		/// across all rows together rather than one row at a time.
		/// </summary>
		private void OnNameChanged() {
			LocalizedParametersViewModel.ValidateNames(LocalizedTextViewModels);
		}

		public void SetTournamentSetting(BLBaseTournamentSetting setting) {
			tournamentSetting = setting;
		}

		/// <summary>
		/// TeenPattiSettingMaximumVisibility is set before the meta type check. Only Poker and
		/// ChinesePoker map to a TournamentType, and any other meta type throws before
		/// TournamentTypeChanged is raised, so listeners keep the previous type.
		/// </summary>
		private void OnGameSelected(string gameName) {
			var blBaseGame = bean.Games[gameName];
			var gameMetaType = blBaseGame.GameMetaType;
			TeenPattiSettingMaximumVisibility = blBaseGame.GameType.Equals(bean.ClubGameTypes.TeenPatti);


			if (gameMetaType == GameMetaType.Poker) {
				TournamentType = TournamentType.Poker;
			} else if (gameMetaType == GameMetaType.ChinesePoker) {
				TournamentType = TournamentType.Chinese;
			} else {
				throw new TorsatraException("Unsupported game meta type: " + gameMetaType);
			}


			bean.TournamentTypeChanged?.Invoke(TournamentType);
		}

		private void SetGames(GamesSingleSelector selector) {
			GameSelectionSingleSelectViewModel.SetGames(selector);
		}

		/// <summary>
		/// Used for a new setting: the wallet comes from the bean's selected pocket type and wallet
		/// id rather than from a stored setting, and the Teen Patti limits are reset.
		/// </summary>
		public void SetDefault() {
			var pocketType = bean.SelectedPocketType;
			var walletId = bean.SelectedWalletId;
			var defaultPocketWallet = PocketWalletCategories.Get(pocketType, walletId);
			CurrencySingleSelectViewModel.SelectedKey = defaultPocketWallet;
			TeenPattiSettingMaximum.SetDefault();
		}

		/// <summary>
		/// Needs both SetTournamentSetting and Load to have run first, since it reads
		/// tournamentSetting and reuses the language rows and comparer built in Load.
		/// </summary>
		public void Init() {
			var pocketType = tournamentSetting.PocketType;
			var walletId = tournamentSetting.WalletId;
			var defaultPocketWallet = PocketWalletCategories.Get(pocketType, walletId);
			CurrencySingleSelectViewModel.SelectedKey = defaultPocketWallet;

			BuyIn = tournamentSetting.BuyIn;
			PrizePool = tournamentSetting.LiveTournamentPrizePool;
			// The game is locked when an existing, already saved setting is edited (Edit with a
			// non-null Guid) or when the whole view is read-only. For example, Edit with a null
			// Guid and a writable view leaves the game selectable.
			GamesIsReadOnly = (bean.OperationType == OperationType.Edit && tournamentSetting.Guid != null) || IsReadOnly;
			GameName = tournamentSetting.GameName;


			// A language that has no entry in Captions or Descriptions gets a null Name or Text
			// through FirstOrDefault and the null-conditional access.
			foreach (var model in localizedTextViewModels) {
				model.Name = tournamentSetting.Captions.FirstOrDefault(text => text.LanguageCode.Equals(model.LanguageCode))?.Text;
				model.Text = tournamentSetting.Descriptions.FirstOrDefault(text => text.LanguageCode.Equals(model.LanguageCode))?.Text;
			}

			// The rows are sorted again with the comparer built from the default language code,
			// and the collection is replaced as a whole so the binding receives a property change.
			LocalizedTextViewModels = new ObservableCollection<LocalizedParametersViewModel>(localizedTextViewModels
				.OrderBy(model => model, comparer));

			// Picks the first row in sorted order that has a non-empty name. If no row has one,
			// the selection made in Load, the first row, stays.
			var localizedParametersViewModel = localizedTextViewModels.FirstOrDefault(model => !string.IsNullOrEmpty(model.Name));
			if (localizedParametersViewModel != null) {
				SelectedLocalizedTextViewModel = localizedParametersViewModel;
			}

			// Tags are copied only when the feature is on, since TagsVisible mirrors
			// bean.TagsFeatureEnabled from Load.
			if (TagsVisible) {
				TokenViewModel.SelectedTags = tournamentSetting.Tags.ToList();
			}

			TeenPattiSettingMaximum.SetSettings(tournamentSetting.TeenPattiGameParams);
		}

		public void Load() {
			IsReadOnly = bean.IsReadOnly;
			CurrencySingleSelectViewModel.IsReadOnly = IsReadOnly;
			IsEditable = bean.OperationType == OperationType.Edit;
			GameSelectionSingleSelectViewModel.IsReadOnly = IsReadOnly;

			IsSatellite = bean.IsSatellite;

			CurrencySingleSelectViewModel.SetPocketWallets(bean.PocketWalletCategories);
			bean.OnWalletChanged += SetGames;

			TagsVisible = bean.TagsFeatureEnabled;

			// Built before the rows are created because it orders them here and again in Init.
			comparer = new LocalizedTextComparer(bean.DefaultLanguageCode);

			LocalizedTextViewModels = new ObservableCollection<LocalizedParametersViewModel>(bean.Languages
				.Select(language => new LocalizedParametersViewModel(language) {
					NameChanged = OnNameChanged,
					IsReadOnly = IsReadOnly
				})
				.OrderBy(model => model, comparer)
				.ToList());
			// First throws if the bean has no languages, so at least one language is required.
			SelectedLocalizedTextViewModel = LocalizedTextViewModels.First();
		}

		private void OnWalletChanged(PocketWallet selectedPocketWallet) {
			bean.WalletChanged?.Invoke(selectedPocketWallet, GameName);
		}

		/// <summary>
		/// Besides the edited values, the break schedule is always set to None, the password type
		/// to NoPassword, tickets are allowed and single entry is applied, whatever the setting
		/// held before.
		/// </summary>
		public void Save() {
			tournamentSetting.GameName = GameName;

			tournamentSetting.WalletId = CurrencySingleSelectViewModel.Wallet;
			tournamentSetting.PocketType = CurrencySingleSelectViewModel.Pocket;
			tournamentSetting.BuyIn = BuyIn;
			tournamentSetting.LiveTournamentPrizePool = PrizePool;
			tournamentSetting.BreakScheduleType = TournamentBreakType.None;
			tournamentSetting.PasswordType = bean.PasswordTypes.NoPassword;
			tournamentSetting.AllowTournamentTickets = true;
			tournamentSetting.SetSingleEntry();

			// Every row writes its caption and description, including null ones.
			// SetNameFromCaptions derives the name from those captions, so it has to come after
			// this loop.
			foreach (var model in LocalizedTextViewModels) {
				tournamentSetting.SetCaption(model.LanguageCode, model.Name);
				tournamentSetting.SetDescription(model.LanguageCode, model.Text);
			}

			tournamentSetting.SetNameFromCaptions();


			// When the tags feature is off, the setting's existing Tags are left as they are. A
			// null selection stores null.
			if (TagsVisible) {
				tournamentSetting.Tags = TokenViewModel.SelectedTags?.ToList();
			}


			// Teen Patti parameters are saved for every game, not only when their panel is
			// visible.
			tournamentSetting.TeenPattiGameParams = TeenPattiSettingMaximum.GetSettings();
		}
	}
}
