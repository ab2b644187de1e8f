/*
 * Backs a read-only window showing one clan table's settings. The constructor builds the selectors
 * and locks every control. Load then fetches the settings by table id through the service and
 * fills each bound property. Game captions, chat access names and initiator type names come from
 * the prepared data object, while the currency code and money format come from the service. Each
 * setter goes through SetPropertyValue, so the view updates as Load assigns values.
 */
using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using NodaTime;
using System.Collections.ObjectModel;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History.View;

internal class ClanTableSettingsViewModel : BaseLoadingViewModel, IAsyncLoadViewModel
{
	/// <summary>
	/// Id of the table whose settings Load requests; it stays fixed for the life of the view model.
	/// </summary>
	private readonly BLBaseGUID tableId;
	private readonly ClanTableSettingsData data;
	private readonly ClanTableSettingsService service;
	private string clanName;
	private string tableName;
	private string gameType;
	private int seats;
	private long actionTimeout;
	private long timeBank;
	private long additionalTimeBank;
	private string currency;
	private IMoneyFormat moneyFormat;
	private decimal lowStake;
	private decimal highStake;
	private int minBuyIn;
	private int maxBuyIn;
	private bool isDisconnectProtected;
	private string chatAccess;
	private string status;
	private DateTime creationDate;
	private string creatorType;
	private string creatorName;
	private DateTime expirationDate;
	/// <summary>
	/// MoneyFormat starts from the format in data, so amounts can be shown before Load finishes;
	/// Load then replaces it with the high stake's format. Both access rule selectors allow a null
	/// item, so they can stay empty when the table has no access rule.
	/// </summary>
	public ClanTableSettingsViewModel(BLBaseGUID tableId, ClanTableSettingsData data, ClanTableSettingsService service)
	{
		this.tableId = tableId;
		this.data = data;
		this.service = service;

		this.MoneyFormat = data.MoneyFormat;
		this.RakeStructureViewModel = new RakeStructureSingleSelectionViewModel(service.RakeStructureNavigationService);
		this.TakeSeatViewModel = new AccessRuleSingleSelectionViewModel(service.AccessRuleNavigationService)
		{
			AllowNullItem = true
		};
		this.ReconnectionViewModel = new AccessRuleSingleSelectionViewModel(service.AccessRuleNavigationService)
		{
			AllowNullItem = true
		};
		
		// Everything is display only. The child selectors have their own IsReadOnly flags, so each
		// one is locked separately.
		this.IsReadOnly = true;
		this.RakeStructureViewModel.IsReadOnly = true;
		this.TakeSeatViewModel.IsReadOnly = true;
		this.ReconnectionViewModel.IsReadOnly = true;
	}
	public string ClanName { get => clanName; set => this.SetPropertyValue(ref this.clanName, value); }
	public string TableName { get => tableName; set => this.SetPropertyValue(ref this.tableName, value); }
	public string GameType { get => gameType; set => this.SetPropertyValue(ref this.gameType, value); }
	public int Seats { get => seats; set => this.SetPropertyValue(ref this.seats, value); }
	public long ActionTimeout { get => actionTimeout; set => this.SetPropertyValue(ref this.actionTimeout, value); }
	public long TimeBank { get => timeBank; set => this.SetPropertyValue(ref this.timeBank, value); }
	public long AdditionalTimeBank { get => additionalTimeBank; set => this.SetPropertyValue(ref this.additionalTimeBank, value); }
	public string Currency { get => currency; set => this.SetPropertyValue(ref this.currency, value); }
	public IMoneyFormat MoneyFormat
	{
		get => this.moneyFormat;
		set => this.SetPropertyValue(ref this.moneyFormat, value);
	}
	public decimal LowStake
	{
		get => this.lowStake;
		set => this.SetPropertyValue(ref this.lowStake, value);
	}
	public decimal HighStake
	{
		get => this.highStake;
		set => this.SetPropertyValue(ref this.highStake, value);
	}
	public int MinBuyIn
	{
		get => this.minBuyIn;
		set => this.SetPropertyValue(ref this.minBuyIn, value);
	}
	public int MaxBuyIn
	{
		get => this.maxBuyIn;
		set => this.SetPropertyValue(ref this.maxBuyIn, value);
	}
	public RakeStructureSingleSelectionViewModel RakeStructureViewModel { get; }
	public bool IsDisconnectProtected { get => isDisconnectProtected; set => this.SetPropertyValue(ref this.isDisconnectProtected, value); }
	public string ChatAccess { get => chatAccess; set => this.SetPropertyValue(ref this.chatAccess, value); }
	public AccessRuleSingleSelectionViewModel TakeSeatViewModel { get; }
	public AccessRuleSingleSelectionViewModel ReconnectionViewModel { get; }
	public string Status { get => status; set => this.SetPropertyValue(ref this.status, value); }
	public DateTime CreationDate { get => creationDate; set => this.SetPropertyValue(ref this.creationDate, value); }
	public string CreatorType { get => creatorType; set => this.SetPropertyValue(ref this.creatorType, value); }
	public string CreatorName { get => creatorName; set => this.SetPropertyValue(ref this.creatorName, value); }
	public DateTime ExpirationDate { get => expirationDate; set => this.SetPropertyValue(ref this.expirationDate, value); }

	/// <summary>
	/// Call once after construction. If the service reports the settings as not loaded, the method
	/// returns and every property keeps its default.
	/// </summary>
	public async Task Load()
	{
		var loaded = await this.service.GetSettings(tableId);
		if (!loaded.IsLoaded) return;
		var settings = loaded.Value;
		this.ClanName = settings.ClanName;
		this.TableName = settings.Name;
		// Expects the settings' game name to be a key in data.Games. The game's caption and wallet
		// then give the shown game type and currency code.
		var game = this.data.Games[settings.GameName];
		this.GameType = game.Caption;
		this.Currency = this.service.GetWalletCurrencyCode(game.Wallet);
		this.Seats = settings.Seats;
		// Whole-number division by 1000: 15000 becomes 15 and 1500 becomes 1, because the
		// remainder is dropped. Both time bank values are scaled the same way.
		this.ActionTimeout = settings.ActionTimeout / 1000;
		this.TimeBank = settings.InitialTimeBank / 1000;
		this.AdditionalTimeBank = settings.AdditionalTimeBank / 1000;
		// The format is chosen from the high stake's pocket and wallet, and both stakes are shown
		// with it.
		this.MoneyFormat = this.service.SessionData.ServerFormatProvider.GetWalletFormat(
			settings.HighStake.Pocket, settings.HighStake.Wallet);
		this.LowStake = settings.LowStake.Value;
		this.HighStake = settings.HighStake.Value;
		this.MinBuyIn = settings.MinBuyIn;
		this.MaxBuyIn = settings.MaxBuyIn;
		// The control shows a selection rather than plain text, so the selector gets a one-item
		// list holding the table's rake structure, and that item is selected.
		var rakeStructure = new GuidItemViewModel(settings.RakeStructureId, settings.RakeStructureName);
		this.RakeStructureViewModel.Items = [rakeStructure];
		this.RakeStructureViewModel.SelectedItem = rakeStructure;
		this.IsDisconnectProtected = settings.DisconnectionProtection;
		this.ChatAccess = this.data.ChatAccessNames[settings.ChatAccessibility];
		if (settings.AccessRuleId is not null)
		{
			var accessRule = new AccessRuleItemViewModel(settings.AccessRuleId, settings.AccessRuleName);
			// Both access rule selectors share this one collection and show the same rule. When
			// AccessRuleId is null, they are left without items.
			var accessRuleItems = new ObservableCollection<AccessRuleItemViewModel>([accessRule]);
			this.TakeSeatViewModel.Items = accessRuleItems;
			this.TakeSeatViewModel.SelectedItem = accessRule;

			this.ReconnectionViewModel.Items = accessRuleItems;
			this.ReconnectionViewModel.SelectedItem = accessRule;
		}
		this.Status = settings.Opened ? "Opened" : "Closed";
		this.CreationDate = settings.CreationDate;
		// Creator type and name are both null when the settings carry no creator.
		this.CreatorType = settings.Creator is null ? null : this.data.InitiatorTypeNames[settings.Creator.Type];
		this.CreatorName = settings.Creator?.Name;
		this.ExpirationDate = settings.ExpirationDate;
	}
}
