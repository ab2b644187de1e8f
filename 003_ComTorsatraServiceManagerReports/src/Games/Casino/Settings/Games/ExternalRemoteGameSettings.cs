using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// The settings of an external game: its name, the remote system it is played in and its id
    /// there, its image and whether it is enabled.
    /// </summary>
    public class ExternalRemoteGameSettings : Entity
    {
        /// <summary>
        /// A new external game, enabled.
        /// </summary>
        public ExternalRemoteGameSettings(string gameName, BLBaseGUID remoteSystemId, string externalGameId, byte[] image)
            : this(null, gameName, remoteSystemId, externalGameId, image, true)
        {
        }

        public ExternalRemoteGameSettings(BLBaseGUID id, string gameName, BLBaseGUID remoteSystemId, string externalGameId,
            byte[] image, bool enable)
            : base(id)
        {
            GameName = gameName;
            RemoteSystemId = remoteSystemId;
            ExternalGameId = externalGameId;
            Image = image;
            Enable = enable;
        }

        public string GameName { get; }

        public BLBaseGUID RemoteSystemId { get; }

        public string ExternalGameId { get; }

        /// <summary>
        /// The image; null keeps the stored one on save.
        /// </summary>
        public byte[] Image { get; }

        public bool Enable { get; }
    }
}
