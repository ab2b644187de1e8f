using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    /// <summary>
    /// A row of a poker tournament tables history: the tournament's caption, the hands played at
    /// the table and when it was opened and closed (no finish date while it is open).
    /// </summary>
    internal abstract class BLBasePokerTournamentTable : BLReportBase
    {
        protected BLBasePokerTournamentTable(TPokerTournamentTable transport, IServer server)
            : base(transport, server)
        {
            Caption = transport.caption;
            Hands = transport.hands;
            StartDate = transport.startDate?.value;
            FinishDate = transport.finishDate?.value;
        }

        protected BLBasePokerTournamentTable()
        {
        }

        /// <summary>
        /// The caption of the tournament the table belongs to.
        /// </summary>
        protected string Caption { get; }

        [CommonCategory]
        [DisplayText("Hands")]
        public int Hands { get; }

        [CommonCategory]
        [DisplayText("Start date")]
        public DateTime? StartDate { get; }

        [CommonCategory]
        [DisplayText("Finish date")]
        public DateTime? FinishDate { get; }
    }
}
