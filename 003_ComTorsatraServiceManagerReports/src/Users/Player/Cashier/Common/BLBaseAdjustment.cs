/*
 * The common part of an adjustment report row. It converts the transport's amount, comment,
 * initiator and date, and subclasses add the adjusted target on top.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Cashier.Common
{
    /// <summary>
    /// Row of an adjustments report: the amount, comment, initiator and date every adjustment has;
    /// subclasses add what was adjusted.
    /// </summary>
    [Serializable]
    internal abstract class BLBaseAdjustment : BLReportBase
    {
        protected BLBaseAdjustment()
        {
        }

        protected BLBaseAdjustment(TBaseAdjustment transport, IServer server)
            : base(transport, server)
        {
            // The transport amount becomes a Money value, which the grid shows with the currency
            // edit mask.
            Amount = TLConverter.GetMoney(transport.amount);
            Comment = transport.comment;
            Initiator = transport.initiator;
            // The transport date is converted through TLConverterBase before it reaches the grid.
            Date = TLConverterBase.GetDateTime(transport.date);
        }

        [CommonCategory]
        [DisplayText("Date")]
        [DisplayFormatString("G")]
        public DateTime Date { get; }

        [CommonCategory]
        [DisplayText("Initiator")]
        public string Initiator { get; }

        [CommonCategory]
        [DisplayText("Amount")]
        [EditMaskString(EditMaskKeys.Currency)]
        public Money Amount { get; }

        [CommonCategory]
        [DisplayText("Comment")]
        public string Comment { get; }
    }
}
