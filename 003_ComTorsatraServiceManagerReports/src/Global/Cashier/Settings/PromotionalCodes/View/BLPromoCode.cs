using System;
using System.Collections.Generic;
using System.Windows.Media;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.Text;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    /// <summary>
    /// A promotional code as the editor loads and saves it.
    /// </summary>
    internal class BLPromoCode
    {
        public BLBaseGUID Guid { get; set; }

        public string Name { get; set; }

        public bool UseViaAlias { get; set; }

        public int ActiveAliases { get; set; }

        public int UsedAliases { get; set; }

        public string AliasPrefix { get; set; }

        public List<LocalizedHtmlText> Descriptions { get; set; }

        /// <summary>
        /// The tile colour as ARGB, as the server keeps it; held as a number so the code loads
        /// where WPF's media types do not.
        /// </summary>
        public int TileColorArgb { get; set; }

        public Color TileColor
        {
            get => Color.FromArgb((byte)(TileColorArgb >> 24), (byte)(TileColorArgb >> 16), (byte)(TileColorArgb >> 8), (byte)TileColorArgb);
            set => TileColorArgb = (value.A << 24) | (value.R << 16) | (value.G << 8) | value.B;
        }

        public List<BLBaseGUID> UsageTypes { get; set; } = new List<BLBaseGUID>();

        public List<BLBaseBonusSetting> BonusesSettings { get; set; } = new List<BLBaseBonusSetting>();

        public BLUser Referrer { get; set; }

        public BLBaseGUID ReferrerCampaignId { get; set; }

        public BLPromoCodeLimits Limits { get; set; } = new BLPromoCodeLimits();

        /// <summary>
        /// How many times the code was used.
        /// </summary>
        public long UsageNumber { get; set; }

        public BLBaseGUID Status { get; set; }
    }

    /// <summary>
    /// The limits of a promotional code's use; a null limit means none.
    /// </summary>
    internal class BLPromoCodeLimits
    {
        public long? MaxUsageNumber { get; set; }

        public long? MaxUsageNumberPerUser { get; set; }

        public BLUsagePerPeriod MaxUsagePerPeriod { get; private set; }

        public BLUsagePerPeriod MaxUsagePerUserPerPeriod { get; private set; }

        public DateTime? ExpirationDate { get; set; }

        public Dictionary<string, decimal> MinDepositAmount { get; set; }

        public List<BLBaseGUID> AllowedPaymentSystem { get; set; }

        public List<string> AllowedFaces { get; set; }

        public BLBaseGUID PlayersFilterId { get; set; }

        public PromoCodeLimitsOldPlayersFilter OldPlayersFilter { get; set; }

        public void SetMaxUsagePerPeriod(BLUsagePerPeriod value)
        {
            MaxUsagePerPeriod = value;
        }

        public void SetMaxUsagePerUserPerPeriod(BLUsagePerPeriod value)
        {
            MaxUsagePerUserPerPeriod = value;
        }
    }
}
