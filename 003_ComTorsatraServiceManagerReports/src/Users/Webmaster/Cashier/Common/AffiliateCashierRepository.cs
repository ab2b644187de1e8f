/*
 * Sends a revenue adjustment for one user to the server as an asynchronous call and returns the
 * task for that call.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.Common
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using BizLogic;
    using AffiliateRevenueAdjustments;
    using SummaryInfo;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Reports.Common;
    using CommManagers;

    class AffiliateCashierRepository : BaseRepository
    {
        public AffiliateCashierRepository(IServer server) : base(server)
        {
        }

        public Task<AsyncCallEventArgs> SetRevenueAdjustment(BLBaseGUID userId, Money amount, string comment)
        {
            // TLConverter.PrepareMoney converts the amount, and a null comment is sent as an empty
            // string. The list names BLAccAffAdjustment and BLWebmasterSummaryInfo as the types
            // handed to the call.
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_WEBMASTER_ADJUSTMENT, server,
                new object[] { userId, TLConverter.PrepareMoney(amount), comment ?? string.Empty },
                new List<Type> { typeof(BLAccAffAdjustment), typeof(BLWebmasterSummaryInfo) });
        }
    }
}
