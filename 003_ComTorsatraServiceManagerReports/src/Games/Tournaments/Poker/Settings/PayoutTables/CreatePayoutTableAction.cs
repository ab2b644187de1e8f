/*
 * Tree action captioned and permissioned as creating a poker payout table. Executing it opens the
 * payout structure window in create mode for the given server through PokerPayoutTableActionLogic.
 */
using System.Windows;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables
{
    internal class CreatePayoutTableAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Create poker payout table";
        }

        protected override string Permission => "Create poker payout table";

        protected override void Execute(IServer server)
        {
            // The parameterless Create offers the cash-by-place, tickets-by-prize-pool and
            // windfall structure types, and no AfterSave handler is attached here.
            var logic = new PokerPayoutTableActionLogic(server);
            logic.Create();
        }
    }
}
