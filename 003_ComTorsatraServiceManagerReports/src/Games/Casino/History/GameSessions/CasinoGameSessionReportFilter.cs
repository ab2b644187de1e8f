/*
 * Holds the user's choices for a casino game session history report and turns them into a
 * TGameSessionFilter for the transport layer. Each UI property reads or writes one private field.
 * GetTransport (new filter) and InitFilter (caller's filter) both go through FillFilter.
 * FillFilter copies every field through TLConverter helpers and then lets the base class add its
 * own settings. Serialization keeps most fields but drops the session ID and the player ID list.
 */
using System;
using System.Linq;

using Com.Torsatra.ServiceManager.Reports.Base;

using JetBrains.Annotations;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.UploadFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem;

using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
	[Serializable]
	[Paging]
	[ClassVersion("1.1")]
	class CasinoGameSessionReportFilter : BLReportBaseFilter, IGUIDListFilter
	{
		/// <summary>
		/// The currently selected wallets also limit the game names sent, because FillFilter passes
		/// their IDs into gameType.GetGameNames.
		/// </summary>
		[GeneralCurrencySelector(false)]
		private WalletGroupedMultiSelector wallets;

		private CasinoGamesFilter gameType;

		[DictionarySelector("DYID_SLOT_MACHINE_AVAILABILITY_TYPE", true)]
		private ListSelector availabilityType;

		private BLDateTimeRange startDatePeriod;

		private BLDateTimeRange finishDatePeriod;

		private string roomName;

		/// <summary>
		/// Marked NonSerialized, so this field is null after deserialization until GameSessionId or
		/// SetGameSessionId sets it again.
		/// </summary>
		[NonSerialized]
		private BLBaseGUID gameSessionId;

		private string machineName;

		[FaceSelector(FeatureKeys.GENERAL)]
		private FaceFilter faceNames;

		[QueryFilterSelector(QueryFilterTypeKey.HistoryGamerNickname)]
		private UploadFilterData<string> nickname;

		[QueryFilterSelector(QueryFilterTypeKey.HistoryGamerLogin)]
		private UploadFilterData<string> playerLogin;

		[QueryFilterSelector(QueryFilterTypeKey.HistoryGamerShortId)]
		private UploadFilterData<int?> shortId;

		/// <summary>
		/// Also NonSerialized. It is filled only through Ids and is sent as filter.players.
		/// </summary>
		[NonSerialized]
		private BLGUIDList playerIds;

		private string ipAddress;

		private BLBaseGUID loginDeviceIds;

		private SessionClientSelector clients;

		[DictionarySelector("DYID_OPERATING_SYSTEM_TYPE")]
		private ListSelector operatingSystems;

		[CoinsSelector]
		private CollectionMultiSelector coinValues;

		private string comment;

#region Properties

		[FilterCategory]
		[DisplayText("Currency")]
		[Feature(FeatureKeys.MULTIPLE_GENERAL_WALLETS)]
		public WalletGroupedMultiSelector Wallets
		{
			get => this.wallets;
			set => this.wallets = value;
		}

		[FilterCategory]
		[DisplayText("Face")]
		public FaceFilter Face
		{
			get => this.faceNames;
			set => this.faceNames = value;
		}

		[FilterCategory]
		[DisplayText("Short ID")]
		[Feature(FeatureKeys.SHORT_ID)]
		[UploadFilterDataText("short IDs")]
		[EditMaskString(EditMaskKeys.Any)]
		public UploadFilterData<int?> ShortId
		{
			get => this.shortId;
			set => this.shortId = value;
		}

		[FilterCategory]
		[DisplayText("Start date")]
		[FromValueRequired]
		public BLDateTimeRange StartDatePeriod
		{
			get => this.startDatePeriod;
			set => this.startDatePeriod = value;
		}

		[FilterCategory]
		[DisplayText("End date")]
		public BLDateTimeRange FinishDatePeriod
		{
			get => this.finishDatePeriod;
			set => this.finishDatePeriod = value;
		}

		[FilterCategory]
		[DisplayText("Availability type")]
		[Feature(FeatureKeys.DANISH_SLOT)]
		public ListSelector AvailabilityType
		{
			get => this.availabilityType;
			set => this.availabilityType = value;
		}

		[FilterCategory]
		[DisplayText("Game")]
		public CasinoGamesFilter GameType
		{
			get => this.gameType;
			set => this.gameType = value;
		}

		[FilterCategory]
		[DisplayText("Game machine")]
		[Feature(FeatureKeys.GAME_MACHINES)]
		[EditMaskString(EditMaskKeys.QueryExpression)]
		public string MachineName
		{
			get => this.machineName;
			set => this.machineName = value;
		}

		[FilterCategory]
		[DisplayText("Player")]
		[EditMaskString(EditMaskKeys.QueryExpression)]
		[UploadFilterDataText("logins")]
		public UploadFilterData<string> PlayerLogin
		{
			get => this.playerLogin;
			set => this.playerLogin = value;
		}

		[FilterCategory]
		[DisplayText("Nickname")]
		[EditMaskString(EditMaskKeys.QueryExpression)]
		[Feature(FeatureKeys.DANISH_SLOT)]
		[UploadFilterDataText("nicknames")]
		public UploadFilterData<string> Nickname
		{
			get => this.nickname;
			set => this.nickname = value;
		}

		[FilterCategory]
		[DisplayText("Room name")]
		[Feature(FeatureKeys.GAME_ROOMS)]
		[EditMaskString(EditMaskKeys.QueryExpression)]
		public string RoomName
		{
			get => this.roomName;
			set => this.roomName = value;
		}

		[FilterCategory]
		[DisplayText("Session ID")]
		[EditMaskString(EditMaskKeys.Guid)]
		public string GameSessionId
		{
			// The string form is converted by BLHelper in both directions, so the UI never handles
			// the BLBaseGUID directly.
			get => BLHelper.GuidToShortString(this.gameSessionId);
			set => this.gameSessionId = BLHelper.StringToGuid(value);
		}

		[FilterCategory]
		[DisplayText("IP address")]
		[EditMaskString(EditMaskKeys.IP)]
		[InPlaceValidation]
		public string IpAddress
		{
			get => this.ipAddress;
			set => this.ipAddress = value;
		}

		[FilterCategory]
		[DisplayText("Device ID")]
		[EditMaskString(EditMaskKeys.Guid)]
		public string LoginDeviceIds
		{
			// Works like GameSessionId: a single device GUID is edited as a string, and FillFilter
			// later wraps it in a GUID array.
			get => BLHelper.GuidToShortString(this.loginDeviceIds);
			set => this.loginDeviceIds = BLHelper.StringToGuid(value);
		}

		[FilterCategory]
		[DisplayText("Clients")]
		public SessionClientSelector Clients
		{
			get => this.clients;
			set => this.clients = value;
		}

		[FilterCategory]
		[DisplayText("OS")]
		public ListSelector OperatingSystems
		{
			get => this.operatingSystems;
			set => this.operatingSystems = value;
		}

		[DisplayText("Coin value")]
		[FilterCategory]
		[Feature(FeatureKeys.DANISH_SLOT)]
		public CollectionMultiSelector CoinValues
		{
			get => this.coinValues;
			set => this.coinValues = value;
		}

		[FilterCategory]
		[DisplayText("Comment")]
		[EditMaskString(EditMaskKeys.Text)]
		public string Comment
		{
			get => this.comment;
			set => this.comment = value;
		}

		/// <summary>
		/// The player GUIDs come from here, not from the login, nickname or short ID upload data,
		/// and they are not part of the ordered UI properties.
		/// </summary>
		public BLGUIDList Ids
		{
			get => this.playerIds;
			set => this.playerIds = value;
		}

#endregion

#region Constructors
		
		[UsedImplicitly]
		protected CasinoGameSessionReportFilter()
		{
		}

		/// <summary>
		/// Only this constructor gives StartDatePeriod a default range, which the FromValueRequired
		/// start date needs. The parameterless and deserialization constructors leave it as it is.
		/// </summary>
		protected CasinoGameSessionReportFilter(IServer server)
			: base(server)
		{
			this.StartDatePeriod = BLDateTimeRange.CreateDefaultRange();
		}

		protected CasinoGameSessionReportFilter(global::System.Runtime.Serialization.SerializationInfo si, global::System.Runtime.Serialization.StreamingContext ctx)
			: base(si, ctx)
		{
		}

#endregion

#region Methods

		/// <summary>
		/// Starts from a new TGameSessionFilter, so nothing from an earlier transport object
		/// carries over.
		/// </summary>
		public override object GetTransport()
		{
			TGameSessionFilter filter = new TGameSessionFilter();
			return this.FillFilter(filter);
		}

		/// <summary>
		/// The caller must pass a TGameSessionFilter. Any other TBaseFilter fails the cast with
		/// InvalidCastException.
		/// </summary>
		protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
		{
			TGameSessionFilter filter = (TGameSessionFilter)baseFilter;
			return this.FillFilter(filter);
		}

		private TBaseFilter FillFilter(TGameSessionFilter filter)
		{
			filter.availabilityTypes = TLConverter.PrepareGUIDArray(this.availabilityType);
			filter.machineNameMask = TLConverter.PrepareString(this.machineName);
			filter.players = TLConverter.PrepareGUIDArray(this.playerIds);
			filter.datePeriod = TLConverter.PrepareDateRange(this.startDatePeriod, false);
			filter.finishDatePeriod = TLConverter.PrepareDateRange(this.finishDatePeriod, false);
			// Needs both gameType and wallets to be non-null: the game names are found from the
			// selected wallet IDs and materialized into an array.
			filter.gameNames = this.gameType.GetGameNames(this.wallets.GetSelectedIds()).ToArray();
			filter.roomName = TLConverter.PrepareString(this.roomName);
			filter.gameSessionId = TLConverter.PrepareGuid(this.gameSessionId);
			filter.ipAddress = TLConverter.PrepareString(this.ipAddress);
			filter.loginDeviceIds = TLConverter.PrepareGUIDArray(this.loginDeviceIds);
			filter.clients = TLConverter.PrepareGUIDArray(this.clients);
			filter.operatingSystems = TLConverter.PrepareGUIDArray(this.operatingSystems);
			filter.coinValues = TLConverter.PrepareMoneyArray(this.coinValues);
			filter.comment = TLConverter.PrepareString(this.comment);
			filter.faceNames = TLConverter.PrepareNetworkNamesArray(this.faceNames);
			// Each upload-filter transport object is created new before SetUploadFilterData fills
			// it from the matching property, so logins, nicknames and short IDs always arrive as
			// non-null objects.
			filter.login = new THistoryGamerLogin();
			this.SetUploadFilterData(this.PlayerLogin, filter.login);
			filter.nickname = new THistoryGamerNickname();
			this.SetUploadFilterData(this.Nickname, filter.nickname);
			filter.shortId = new THistoryGamerShortId();
			this.SetUploadFilterData(this.ShortId, filter.shortId);

			// The base InitFilter runs last, after every game-session field is set, and its return
			// value becomes the result.
			return base.InitFilter(filter);
		}

		/// <summary>
		/// Sets the raw GUID directly and skips the string conversion done by the GameSessionId
		/// setter.
		/// </summary>
		public void SetGameSessionId(BLBaseGUID gameSessionId)
		{
			this.gameSessionId = gameSessionId;
		}

		/// <summary>
		/// Orders the filter properties for display. CoinValues, Comment and Ids are missing from
		/// this list, but FillFilter still sends their values.
		/// </summary>
		public override string[] GetOrderProperties()
		{
			return new[]
			{
				"StartDatePeriod",
				"FinishDatePeriod",
				"Wallets",
				"Face",
				"AvailabilityType",
				"GameType",
				"RoomName",
				"MachineName",
				"ShortId",
				"PlayerLogin",
				"Nickname",
				"GameSessionId",
				"IpAddress",
				"LoginDeviceIds",
				"Clients",
				"OperatingSystems"
			};
		}

#endregion
	}
}
