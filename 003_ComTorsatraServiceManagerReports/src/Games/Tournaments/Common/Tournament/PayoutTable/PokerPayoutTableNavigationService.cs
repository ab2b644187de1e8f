using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable
{
    /// <summary>
    /// Opens the payout table window from a table picker to create, edit or view a table, as far as
    /// the admin's permissions allow, and tells every picker of the tables saved there.
    /// </summary>
    internal class PokerPayoutTableNavigationService
    {
        private readonly IServer server;

        public PokerPayoutTableNavigationService(IServer server)
        {
            this.server = server;
            CreateEnabled = PermissionsUtils.Check("Create poker payout table", server);
            EditEnabled = PermissionsUtils.Check("Edit poker payout table", server);
            ViewEnabled = PermissionsUtils.Check("View poker payout table", server);
        }

        /// <summary>
        /// A table was created: the picker that asked for it, whether it was saved, its list row.
        /// </summary>
        public event Action<object, bool, BLPayoutTablesListItem> PayoutTableCreated;

        /// <summary>
        /// A table was edited: whether it was saved, its list row.
        /// </summary>
        public event Action<bool, BLPayoutTablesListItem> PayoutTableEdited;

        public bool CreateEnabled { get; }

        public bool EditEnabled { get; }

        public bool ViewEnabled { get; }

        /// <summary>
        /// The kinds of table that may be created for the given use.
        /// </summary>
        public static IReadOnlyList<PayoutStructureType> GetPayoutStructureTypes(CreatablePayoutTableType type)
        {
            switch (type)
            {
                case CreatablePayoutTableType.CashByPlace:
                    return new[] { PayoutStructureType.CashByPlace };
                case CreatablePayoutTableType.Satellite:
                    return new[] { PayoutStructureType.CashByPlace, PayoutStructureType.TicketsByPrizePool };
                case CreatablePayoutTableType.Windfall:
                    return new[] { PayoutStructureType.Windfall };
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        public void Add(object sender, CreatablePayoutTableType type)
        {
            var logic = new PokerPayoutTableActionLogic(server);
            logic.AfterSave += (saved, item) => PayoutTableCreated?.Invoke(sender, saved, item);
            logic.Create(GetPayoutStructureTypes(type));
        }

        public void Edit(PayoutStructureType type, BLBaseGUID payoutTableId)
        {
            var logic = new PokerPayoutTableActionLogic(server);
            logic.AfterSave += (saved, item) => PayoutTableEdited?.Invoke(saved, item);
            logic.Edit(type, payoutTableId);
        }

        public void View(PayoutStructureType type, BLBaseGUID payoutTableId)
        {
            new PokerPayoutTableActionLogic(server).View(type, payoutTableId);
        }
    }
}
