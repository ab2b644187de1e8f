/*
 * Holds the user's settings for the tournament players report and turns them into a
 * TTournamentPlayersFilter transport for the server. Most settings live in private fields whose
 * selector attributes name the dictionary or selector that fills them, and public properties wrap
 * those fields. The tournament GUID list is not serialized and is set through IGUIDListFilter.Ids.
 * The server constructor preselects a default set of statuses. GetTransport reads every setting,
 * builds the nested fraud filter, and fills the login, nickname and short ID parts from the
 * uploaded lists.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.UploadFilter;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    [Serializable]
    [Paging]
    [ClassVersion("1.8")]
    internal class BLTournamentPlayersFilter : BLReportBaseFilter, IGUIDListFilter
    {
        [FaceSelector(FeatureKeys.GENERAL)]
        private FaceFilter faces;

        /// <summary>
        /// Marked NonSerialized, so the list is not part of the serialized filter state. After
        /// deserialization it holds no list until Ids assigns one.
        /// </summary>
        [NonSerialized]
        public BLGUIDList tournamentGuids;

        /// <summary>
        /// Becomes fraudFilter.banned in the transport, through its Selected value.
        /// </summary>
        [BooleanSelector("Yes", "No")]
        private BooleanSelector wasBanned;

        [DictionarySelector("DYID_CAPTCHA_RESULT", true)]
        private ListSelector captchaResult;

        [DictionarySelector("DYID_TOURNAMENT_PLAYER_STATUS", true)]
        private ListSelector status;

        /// <summary>
        /// The device GUID is kept in binary form. LoginDeviceIds converts it to and from the short
        /// hex text that the edit mask expects.
        /// </summary>
        private BLBaseGUID loginDeviceIds;

        protected BLTournamentPlayersFilter()
        {
        }

        /// <summary>
        /// Preselects every key of the player status dictionary except Unregistered, so a new
        /// filter leaves out players who left registration. For example, dictionary keys
        /// {Registered, Playing, Unregistered} leave Registered and Playing selected.
        /// </summary>
        protected BLTournamentPlayersFilter(IServer server) : base(server)
        {
            var statusDictionary = AllDictionaries.Instance.GetDictionary("DYID_TOURNAMENT_PLAYER_STATUS", server);
            var unregistered = SessionDataCache.Instance[server].Constants.TournamentPlayerStatus.Unregistered;
            Status.Select(statusDictionary.Keys.Where(status => !status.Equals(unregistered)));
        }

        protected BLTournamentPlayersFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        /// <summary>
        /// Lets code that works with any IGUIDListFilter read and set the tournament list without
        /// knowing this class.
        /// </summary>
        BLGUIDList IGUIDListFilter.Ids {
            get { return tournamentGuids; }
            set { tournamentGuids = value; }
        }

        [FilterCategory]
        [DisplayText("Was banned")]
        public BooleanSelector WasBanned
        {
            get { return wasBanned; }
            set { wasBanned = value; }
        }

        [FilterCategory]
        [DisplayText("HUD")]
        [ToggleSwitch]
        [Feature(FeatureKeys.HUD)]
        public bool Hud
        {
            get;
            set;
        }

        [FilterCategory]
        [DisplayText("Show statistics")]
        public SessionStatisticsFilter Statistics
        {
            get;
            set;
        }

        [FilterCategory]
        [DisplayText("CAPTCHA")]
        public ListSelector CaptchaResult
        {
            get { return captchaResult; }
            set { captchaResult = value; }
        }

        [FilterCategory]
        [DisplayText("3rd-party soft")]
        public ThirdPartySoftSelector ThirdPartySoft
        {
            get;
            set;
        }

        [FilterCategory]
        [DisplayText("Device ID")]
        [EditMaskString(EditMaskKeys.SHORT_HEX_GUID)]
        public string LoginDeviceIds
        {
            // Reading converts the stored GUID to short text, and writing parses the text back.
            // Only the GUID is stored, so what is read back is the converted form, not the exact
            // text entered.
            get { return BLHelper.GuidToShortString(loginDeviceIds); }
            set { loginDeviceIds = BLHelper.StringToGuid(value); }
        }

        [FilterCategory]
        [DisplayText("Face")]
        public FaceFilter Face
        {
            get { return faces; }
            set { faces = value; }
        }

        [FilterCategory]
        [DisplayText("Player")]
        [EditMaskString(EditMaskKeys.WORD_LIST)]
        [UploadFilterDataText("logins")]
        [field: QueryFilterSelector(QueryFilterTypeKey.HistoryGamerLogin)]
        public UploadFilterData<string> Login
        {
            get;
            set;
        }

        [FilterCategory]
        [DisplayText("Nickname")]
        [EditMaskString(EditMaskKeys.WORD_LIST)]
        [UploadFilterDataText("nicknames")]
        [field: QueryFilterSelector(QueryFilterTypeKey.HistoryGamerNickname)]
        public UploadFilterData<string> Nickname
        {
            get;
            set;
        }

        [FilterCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        [EditMaskString(EditMaskKeys.INT_LIST)]
        [UploadFilterDataText("short IDs")]
        [field: QueryFilterSelector(QueryFilterTypeKey.HistoryGamerShortId)]
        public UploadFilterData<int?> ShortId
        {
            get;
            set;
        }

        [FilterCategory]
        [DisplayText("Status")]
        public ListSelector Status
        {
            get { return status; }
            set { status = value; }
        }

        [FilterCategory]
        [DisplayText("IP address")]
        [EditMaskString(EditMaskKeys.IP_ADDRESS)]
        [InPlaceValidation]
        public string IpAddress { get; set; }

        public override object GetTransport()
        {
            // Captcha results, third-party soft and the ban flag are grouped into a nested
            // TFraudFilter. All other settings go directly on the transport object.
            var transport = new TTournamentPlayersFilter
            {
                faces = TLConverter.PrepareNetworkNamesArray(faces),
                tournamentGuids = TLConverter.PrepareGUIDArray(tournamentGuids),
                fraudFilter = new TFraudFilter
                {
                    captchaResults = TLConverter.PrepareGUIDArray(CaptchaResult),
                    thirdPartySoft = TLConverter.PrepareGUIDArray(ThirdPartySoft),
                    banned = WasBanned.Selected
                },
                loginDeviceGuids = TLConverter.PrepareGUIDArray(loginDeviceIds),
                login = new THistoryGamerLogin(),
                nickname = new THistoryGamerNickname(),
                shortId = new THistoryGamerShortId(),
                status = TLConverter.PrepareGUIDArray(status),
                ipAddress = TLConverter.PrepareString(IpAddress),
                hud = Hud,
                statistics = TLConverter.PrepareArray<string>(Statistics, false)
            };

            // Copies each typed or uploaded word list into its matching transport part created
            // above.
            SetUploadFilterData(Login, transport.login);
            SetUploadFilterData(Nickname, transport.nickname);
            SetUploadFilterData(ShortId, transport.shortId);

            // Runs after every report-specific field has been assigned, with the finished
            // transport object.
            InitFilter(transport);

            return transport;
        }

        /// <summary>
        /// Each of these twelve entries names a public filter property of this class. Renaming a
        /// property without updating its entry here leaves the two out of step.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[]
            {
                "Face", "Login", "Nickname", "ShortId", "Status", "IpAddress", "CaptchaResult", "ThirdPartySoft",
                "WasBanned", "Hud", "Statistics", "LoginDeviceIds"
            };
        }
    }
}
