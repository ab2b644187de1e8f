using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.UploadFilter;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    /// <summary>
    /// Adjustment list filter of players' adjustments: adds the players' sites (networks), login
    /// and short ID on top of the wallets, period, initiator and amount. An explorer of players
    /// narrows it to its players through IGUIDListFilter.
    /// </summary>
    [Serializable]
    internal abstract class PlayerAdjustmentListFilter : BLBaseAdjustmentFilter, IGUIDListFilter
    {
        [FaceSelector(FeatureKeys.GENERAL)]
        private FaceFilter networks;

        /// <summary>
        /// Set by the explorer each time, so not serialized.
        /// </summary>
        [NonSerialized]
        private BLGUIDList players;

        [QueryFilterSelector(QueryFilterTypeKey.PlayerLogin)]
        private UploadFilterData<string> player;

        [QueryFilterSelector(QueryFilterTypeKey.PlayerShortId)]
        private UploadFilterData<int?> playerShortId;

        protected PlayerAdjustmentListFilter()
        {
        }

        protected PlayerAdjustmentListFilter(IServer server)
            : base(server)
        {
        }

        protected PlayerAdjustmentListFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Face")]
        public FaceFilter Networks
        {
            get { return networks; }
            set { networks = value; }
        }

        [FilterCategory]
        [DisplayText("Player")]
        [EditMaskString(EditMaskKeys.AlphanumHyphenSpaceLowerUpper)]
        [UploadFilterDataText("logins")]
        public UploadFilterData<string> Player
        {
            get { return player; }
            set { player = value; }
        }

        [FilterCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        [EditMaskString(EditMaskKeys.NumericNullable)]
        [UploadFilterDataText("short IDs")]
        public UploadFilterData<int?> PlayerShortId
        {
            get { return playerShortId; }
            set { playerShortId = value; }
        }

        BLGUIDList IGUIDListFilter.Ids
        {
            get { return players; }
            set { players = value; }
        }

        public override object GetTransport()
        {
            var filter = new TPlayerAdjustmentListFilter();
            InitFilter(filter);
            return filter;
        }

        /// <summary>
        /// Fills the players, sites, login and short ID, then the adjustment fields; the transport must be a
        /// TPlayerAdjustmentListFilter.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            var filter = (TPlayerAdjustmentListFilter)baseFilter;
            filter.players = TLConverter.PrepareGUIDArray(players);
            filter.faces = TLConverter.PrepareNetworkNamesArray(networks);
            filter.login = new TPlayerLogin();
            SetUploadFilterData(player, filter.login);
            filter.shortId = new TPlayerShortId();
            SetUploadFilterData(playerShortId, filter.shortId);
            return base.InitFilter(filter);
        }
    }
}
