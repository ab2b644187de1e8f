using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable
{
    /// <summary>
    /// Sent when another payout table is chosen: the kind of the chosen table.
    /// </summary>
    internal class PayoutTableChangedMessage
    {
        public PayoutTableChangedMessage(PayoutStructureType payoutTableType)
        {
            PayoutTableType = payoutTableType;
        }

        public PayoutStructureType PayoutTableType { get; }
    }

    /// <summary>
    /// Sent when a payout table was edited while a table is chosen: the chosen table.
    /// </summary>
    internal class PayoutTableEditedMessage
    {
        public PayoutTableEditedMessage(PayoutStructureType payoutTableType, BLBaseGUID payoutTableId)
        {
            PayoutTableType = payoutTableType;
            PayoutTableId = payoutTableId;
        }

        public PayoutStructureType PayoutTableType { get; }

        public BLBaseGUID PayoutTableId { get; }
    }
}
