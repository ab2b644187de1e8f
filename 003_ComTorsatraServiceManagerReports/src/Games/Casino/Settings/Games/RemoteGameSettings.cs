using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// The settings of a remote (aggregator) game. Only its image and whether it is enabled can
    /// be changed.
    /// </summary>
    public class RemoteGameSettings : Entity
    {
        public RemoteGameSettings(BLBaseGUID id, string gameName, RemoteGameType remoteGameType, BLBaseGUID remoteSystemId,
            string currencyCode, byte[] image, bool enable)
            : base(id)
        {
            GameName = gameName;
            RemoteGameType = remoteGameType;
            RemoteSystemId = remoteSystemId;
            CurrencyCode = currencyCode;
            Image = image;
            Enable = enable;
        }

        /// <summary>
        /// The settings to save: the new image (null keeps the stored one) and the enabled flag.
        /// </summary>
        public RemoteGameSettings(BLBaseGUID id, byte[] image, bool enable)
            : base(id)
        {
            Image = image;
            Enable = enable;
        }

        public string GameName { get; }

        public RemoteGameType RemoteGameType { get; }

        public BLBaseGUID RemoteSystemId { get; }

        public string CurrencyCode { get; }

        public byte[] Image { get; }

        public bool Enable { get; }
    }
}
