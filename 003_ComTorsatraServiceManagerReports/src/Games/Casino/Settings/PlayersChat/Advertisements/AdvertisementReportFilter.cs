/*
 * Holds the text typed into the filter panel and turns it into the server's advertisements list
 * filter. GetTransport sets the text and then lets the base InitFilter add the common filter
 * fields. The SerializationInfo constructor lets a saved filter be restored.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// The chat advertisements list's filter: by text.
    /// </summary>
    [ClassVersion("1.0")]
    [Serializable]
    internal class AdvertisementReportFilter : BLReportBaseFilter
    {
        private string text;

        protected AdvertisementReportFilter()
        {
        }

        protected AdvertisementReportFilter(IServer server)
            : base(server)
        {
        }

        protected AdvertisementReportFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        public override object GetTransport()
        {
            // The text is sent as typed, including null.
            var result = new TAdvertisementsListFilter { text = text };
            InitFilter(result);
            return result;
        }

        [FilterCategory]
        [DisplayText("Text")]
        [EditMaskString(EditMaskKeys.FullText)]
        public string Text
        {
            get => text;
            set => text = value;
        }

        public override string ToString()
        {
            return "Advertisements Filter";
        }

        public override string[] GetOrderProperties()
        {
            // Only Text is listed, so it is the only filter field placed in a set order.
            return new[] { "Text" };
        }
    }
}
