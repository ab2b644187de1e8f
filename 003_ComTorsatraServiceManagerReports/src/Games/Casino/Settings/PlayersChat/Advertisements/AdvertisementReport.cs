/*
 * Maps a chat advertisement transport into a read-only grid row with captions set by attributes
 * and columns ordered by GetOrderProperties.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// A row of the chat advertisements list: its text, link, sites and whether it is shown.
    /// </summary>
    [ClassVersion("1.0")]
    [Serializable]
    internal class AdvertisementReport : BLReportBase
    {
        protected AdvertisementReport()
        {
        }

        protected AdvertisementReport(TAdvertisement transport, IServer server)
            : base(transport, server)
        {
            Text = transport.text;
            Url = transport.url;
            // The sites are joined into one cell, so ["a", "b"] shows as "a, b". A null array
            // leaves Faces null, while an empty array gives "".
            Faces = transport.faces == null ? null : string.Join(", ", transport.faces);
            Enabled = transport.enabled;
        }

        [CommonCategory]
        [DisplayText("Text")]
        public string Text { get; }

        [CommonCategory]
        [DisplayText("Url")]
        public string Url { get; }

        [CommonCategory]
        [DisplayText("Faces")]
        public string Faces { get; }

        [CommonCategory]
        [DisplayText("Enabled")]
        public bool Enabled { get; }

        public override string GetCaption()
        {
            return "Advertisement";
        }

        public override string[] GetOrderProperties()
        {
            // The strings must match the property names for the order to apply.
            return new[] { "Text", "Url", "Faces", "Enabled" };
        }
    }
}
