/*
 * Holds the unpaged filter of the Referred Players report: a referred-player account mask,
 * referred-player statuses, an exact-match promo code and promotion usage statuses, plus an id
 * list of referring players set through Ids. GetTransport copies all five into a
 * TReferredPlayersFilter and then lets InitFilter fill the shared base fields. The id list field
 * is marked NonSerialized, unlike the others.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Referring.ReferredPlayers
{
    [Serializable]
    [ClassVersion("1.1")]
    [NoPaging]
    internal class BLReferredPlayersFilter : BLReportBaseFilter, IGUIDListFilter
    {
        #region Fields

        private string promoCodeName;

        /// <summary>
        /// Choices come from the DYID_PROMO_USAGE_STATUS dictionary; referredPlayerStatuses uses
        /// the same attribute with SYNTH_PLAYER_STATUS.
        /// </summary>
        [DictionarySelector("DYID_PROMO_USAGE_STATUS", true)]
        private ListSelector promoUsageStatuses;

        private string referredPlayerAccountMask;

        [DictionarySelector("SYNTH_PLAYER_STATUS", true)]
        private ListSelector referredPlayerStatuses;

        [NonSerialized] private BLGUIDList referringPlayersGuidList;

        #endregion

        #region Constructors

        protected BLReferredPlayersFilter()
        {
        }

        protected BLReferredPlayersFilter(IServer server) : base(server)
        {
        }

        protected BLReferredPlayersFilter(System.Runtime.Serialization.SerializationInfo si,
            System.Runtime.Serialization.StreamingContext ctx) : base(si, ctx)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every value goes through TLConverter before sending: the strings through PrepareString,
        /// and both selectors and the id list through PrepareGUIDArray.
        /// </summary>
        public override object GetTransport()
        {
            var transport = new TReferredPlayersFilter
            {
                promoCodeName = TLConverter.PrepareString(promoCodeName),
                promotionsStatuses = TLConverter.PrepareGUIDArray(promoUsageStatuses),
                referredPlayerAccountMask = TLConverter.PrepareString(referredPlayerAccountMask),
                referredPlayerStatuses = TLConverter.PrepareGUIDArray(referredPlayerStatuses),
                referringPlayersGuidList = TLConverter.PrepareGUIDArray(referringPlayersGuidList)
            };

            // Runs after the object initializer, so the base step sees the filled transport; its
            // return value is not used here.
            InitFilter(transport); // Инициализируем параметры базового объекта

            return transport;
        }

        /// <summary>
        /// Ids is left out, so only the four filter-category properties are ordered.
        /// </summary>
        public override string[] GetOrderProperties()
            => new[]
            {
                nameof(ReferredPlayerAccountMask),
                nameof(ReferredPlayerStatuses),
                nameof(PromoCodeName),
                nameof(PromoUsageStatuses)
            };

        #endregion

        #region Properties

        /// <summary>
        /// Uses the player account mask edit mask, while PromoCodeName uses the exact-match mask.
        /// </summary>
        [FilterCategory]
        [DisplayText("Referred player")]
        [EditMaskString(EditMaskKeys.PlayerAccountMaskEditMask)]
        public string ReferredPlayerAccountMask
        {
            get => referredPlayerAccountMask;
            set => referredPlayerAccountMask = value;
        }

        [FilterCategory]
        [DisplayText("Referred player status")]
        public ListSelector ReferredPlayerStatuses
        {
            get => referredPlayerStatuses;
            set => referredPlayerStatuses = value;
        }

        [FilterCategory]
        [DisplayText("Promotional code")]
        [Feature(FeatureKeys.PROMOTIONAL_CODES)]
        [EditMaskString(EditMaskKeys.EXACT_MATCH_EDIT_MASK)]
        public string PromoCodeName
        {
            get => promoCodeName;
            set => promoCodeName = value;
        }

        [FilterCategory]
        [DisplayText("Promotion status")]
        public ListSelector PromoUsageStatuses
        {
            get => promoUsageStatuses;
            set => promoUsageStatuses = value;
        }

        /// <summary>
        /// Has no FilterCategory or DisplayText, unlike the four properties above; its value
        /// reaches the server as referringPlayersGuidList.
        /// </summary>
        public BLGUIDList Ids
        {
            get => referringPlayersGuidList;
            set => referringPlayersGuidList = value;
        }

        #endregion
    }
}
