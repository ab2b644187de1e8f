using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// The settings of a remote (aggregator) game. Only its image, whether it is enabled and a
    /// casino game's player options can be changed.
    /// </summary>
    public class RemoteGameSettings : Entity
    {
        public RemoteGameSettings(BLBaseGUID id, string gameName, RemoteGameType remoteGameType, BLBaseGUID remoteSystemId,
            string currencyCode, byte[] image, bool enable, CasinoGameSettingsParameter casinoParameters)
            : base(id)
        {
            GameName = gameName;
            RemoteGameType = remoteGameType;
            RemoteSystemId = remoteSystemId;
            CurrencyCode = currencyCode;
            Image = image;
            Enable = enable;
            CasinoParameters = casinoParameters;
        }

        /// <summary>
        /// The settings to save: the new image (null keeps the stored one), the enabled flag and
        /// the player options (null for a game without them).
        /// </summary>
        public RemoteGameSettings(BLBaseGUID id, byte[] image, bool enable, CasinoGameSettingsParameter casinoParameters)
            : base(id)
        {
            Image = image;
            Enable = enable;
            CasinoParameters = casinoParameters;
        }

        public string GameName { get; }

        public RemoteGameType RemoteGameType { get; }

        public BLBaseGUID RemoteSystemId { get; }

        public string CurrencyCode { get; }

        public byte[] Image { get; }

        public bool Enable { get; }

        /// <summary>
        /// A casino game's player options; null for a game without them.
        /// </summary>
        public CasinoGameSettingsParameter CasinoParameters { get; }
    }
}
