/*
 * Maps one transport pseudonym into a report row holding its date and text, shown in the grid date
 * first.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    /// <summary>
    /// A row of the pseudonyms report: the pseudonym and the date it was loaded.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    internal class BLPseudonym : BLReportBase
    {
        protected BLPseudonym()
        {
        }

        protected BLPseudonym(TPseudonym transport, IServer server) : base(transport, server)
        {
            // The transport date is converted by TLConverterBase, and the grid shows it with the
            // "G" general date and long time format.
            Date = TLConverterBase.GetDateTime(transport.date);
            Pseudonym = transport.pseudonym;
        }

        [CommonCategory]
        [DisplayText("Date")]
        [DisplayFormatString("G")]
        public DateTime Date { get; }

        [CommonCategory]
        [DisplayText("Pseudonym")]
        public string Pseudonym { get; }

        /// <summary>
        /// With a null pseudonym the caption is just the prefix.
        /// </summary>
        public override string GetCaption()
            => "Pseudonym " + Pseudonym;

        public override string[] GetOrderProperties()
            => new[] { nameof(Date), nameof(Pseudonym) };
    }
}
