using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    /// <summary>
    /// A period of accounting data: its ends read as widened to the whole days or months the
    /// server keeps the data they reach into by (Config); without a config they read as set.
    /// </summary>
    [Serializable]
    public class CoarsenedDateTimeRange : BLDateTimeRange
    {
        [NonSerialized]
        private BLAccCoarseningConfig config;

        public CoarsenedDateTimeRange(BLDateTimeRange range)
            : base(range.From, range.To)
        {
        }

        /// <summary>
        /// How the server keeps accounting data; attached again by the filter after it is made or
        /// restored.
        /// </summary>
        public BLAccCoarseningConfig Config
        {
            get { return config; }
            set { config = value; }
        }

        public override DateTime? From
        {
            get { return config == null || !base.From.HasValue ? base.From : config.CoarsenFrom(base.From.Value, DateTime.Now); }
            set { base.From = value; }
        }

        public override DateTime? To
        {
            get { return config == null || !base.To.HasValue ? base.To : config.CoarsenTo(base.To.Value, DateTime.Now); }
            set { base.To = value; }
        }
    }
}
