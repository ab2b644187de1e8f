using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    /// <summary>
    /// A row of the caching settings: whether the results of one type are cached, and for how
    /// many minutes.
    /// </summary>
    internal class CachingSettingsViewModel : BaseViewModel
    {
        private bool cacheEnabled;
        private int cacheTime;

        public CachingSettingsViewModel(bool cacheEnabled, int cacheTime, BLBaseGUID cacheTypeId, string cacheTypeName)
        {
            this.cacheEnabled = cacheEnabled;
            this.cacheTime = cacheTime;
            CacheTypeId = cacheTypeId;
            CacheTypeName = cacheTypeName;
        }

        public BLBaseGUID CacheTypeId { get; }

        public string CacheTypeName { get; }

        public bool CacheEnabled
        {
            get => cacheEnabled;
            set => SetPropertyValue(ref cacheEnabled, value);
        }

        /// <summary>
        /// Minutes.
        /// </summary>
        public int CacheTime
        {
            get => cacheTime;
            set => SetPropertyValue(ref cacheTime, value);
        }
    }
}
