using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// An advertisement as the server kept it after a save.
    /// </summary>
    internal class BLAdvertisement
    {
        protected BLAdvertisement(TAdvertisement transport, IServer server)
        {
            Guid = transport.guid.GetBaseGUID();
            Text = transport.text;
        }

        public BLBaseGUID Guid { get; }

        public string Text { get; }
    }
}
