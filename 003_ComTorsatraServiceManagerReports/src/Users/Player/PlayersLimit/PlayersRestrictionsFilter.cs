/*
 * Defines the search filter for the players restrictions report by face, login, nickname, short
 * ID, status, player attributes, favorite game and limit type. The attributes on each property
 * decide how that criterion is shown and picked. GetTransport turns the chosen values into a
 * TPlayersRestrictionsFilter for the transport layer. The class can be restored from serialized
 * data through the base constructor that takes SerializationInfo.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Base;
    using BaseUI;
    using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters;
    using Common.PlayerAttributes;
    using Users.Common.PlayerAttributes.Filters;
    using ReportsBase.Selectors;
    using Registrators;
    using TransportLayer;
    using Com.Torsatra.ServiceManager.Reports.Common.UploadFilter;

    [Serializable]
    [Paging]
    [ClassVersion("1.2")]
    internal class PlayersRestrictionsFilter : BLReportBaseFilter
    {
        public PlayersRestrictionsFilter()
        {
        }

        public PlayersRestrictionsFilter(BizLogic.IServer server) : base(server)
        {
        }

        /// <summary>
        /// Deserialization constructor; all restoring of state is left to BLReportBaseFilter.
        /// </summary>
        public PlayersRestrictionsFilter(
            SerializationInfo si,
            StreamingContext ctx)
            : base(si, ctx)
        {
        }

        /// <summary>
        /// The field: target puts the selector attribute on the auto-property's backing field, not
        /// on the property; the other selector-based properties below use the same pattern.
        /// </summary>
        [FilterCategory]
        [DisplayText("Face")]
        [field: FaceSelector(FeatureKeys.GENERAL)]
        public FaceFilter Face { get; set; }

        [FilterCategory]
        [DisplayText("Player")]
        [EditMaskString(EditMaskKeys.Login)]
        [UploadFilterDataText("logins")]
        [field: QueryFilterSelector(QueryFilterTypeKey.PlayerLogin)]
        public UploadFilterData<string> Login { get; set; }

        /// <summary>
        /// Nickname reuses the Login edit mask.
        /// </summary>
        [FilterCategory]
        [DisplayText("Nickname")]
        [EditMaskString(EditMaskKeys.Login)]
        [UploadFilterDataText("nicknames")]
        [field: QueryFilterSelector(QueryFilterTypeKey.PlayerNickname)]
        public UploadFilterData<string> Nickname { get; set; }

        /// <summary>
        /// Shown only when the short ID feature is on; the uploaded values are nullable ints.
        /// </summary>
        [FilterCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        [EditMaskString(EditMaskKeys.ShortId)]
        [UploadFilterDataText("short IDs")]
        [field: QueryFilterSelector(QueryFilterTypeKey.PlayerShortId)]
        public UploadFilterData<int?> ShortId { get; set; }
        
        [FilterCategory]
        [DisplayText("Status")]
        [field: DictionarySelector("SYNTH_PLAYER_STATUS", true)]
        public ListSelector Status { get; set; }

        [FilterCategory]
        [DisplayText("Player attributes")]
        public PlayerAttributesMultiSelector PlayerAttributes { get; set; }

        [FilterCategory]
        [DisplayText("Favorite game")]
        public FavoriteGameMultiSelector FavoriteGame { get; set; }

        [FilterCategory]
        [DisplayText("Limit")]
        [field: DictionarySelector("SYNTH_RESTRICTION_TYPE", true)]
        public ListSelector LimitType { get; set; }

        public override object GetTransport()
        {
            // The login, nickname and short ID holders start empty and are filled below by
            // SetUploadFilterData, so they must exist first. Player attributes and favorite game
            // are merged into the single attributes field by a converter bound to this filter's
            // server.
            var transport = new TPlayersRestrictionsFilter
            {
                networkNames = TLConverter.PrepareNetworkNamesArray(Face),
                login = new TPlayerLogin(),
                nickName = new TPlayerNickname(),
                shortId = new TPlayerShortId(),
                statusesIdList = TLConverter.PrepareGUIDArray(Status),
                limitTypes = TLConverter.PrepareGUIDArray(LimitType),
                attributes = new PlayerAttributesFilterConverter(Server)
                    .ConvertToTransport(
                        PlayerAttributes.States,
                        FavoriteGame.States
                    )
            };
            
            SetUploadFilterData(Login, transport.login);
            SetUploadFilterData(Nickname, transport.nickName);
            SetUploadFilterData(ShortId, transport.shortId);
            
            // The built transport goes through InitBaseFilter, and that call's result is what
            // callers receive.
            return InitBaseFilter(transport);
        }
        
        /// <summary>
        /// Names the eight filter properties in a fixed order through nameof, so renaming a
        /// property also updates this list.
        /// </summary>
        public override string[] GetOrderProperties() =>
            new[]
            {
                nameof(Face),
                nameof(Login),
                nameof(Nickname),
                nameof(ShortId),
                nameof(Status),
                nameof(PlayerAttributes),
                nameof(FavoriteGame),
                nameof(LimitType)
            };
    }
}
