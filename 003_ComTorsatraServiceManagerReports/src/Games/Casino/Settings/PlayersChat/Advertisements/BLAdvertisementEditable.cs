using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// A chat advertisement being edited: its text, link, sites and state, and its images, which
    /// are loaded only when it is selected. A new advertisement has no id.
    /// </summary>
    internal class BLAdvertisementEditable
    {
        public BLAdvertisementEditable()
        {
            Faces = new List<string>();
            Enabled = true;
        }

        protected BLAdvertisementEditable(TAdvertisement transport, IServer server)
        {
            Guid = transport.guid.GetBaseGUID();
            Text = transport.text;
            Url = transport.url;
            Faces = (transport.faces ?? new string[0]).ToList();
            Enabled = transport.enabled;
        }

        public BLBaseGUID? Guid { get; }

        public string Text { get; set; }

        public string Url { get; set; }

        public List<string> Faces { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Null until the images are loaded, or for a new advertisement without one.
        /// </summary>
        public byte[] Image { get; set; }

        public byte[] PreviewImage { get; set; }

        public BLAdvertisementEditable Clone()
        {
            var clone = (BLAdvertisementEditable)MemberwiseClone();
            clone.Faces = Faces.ToList();
            return clone;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
