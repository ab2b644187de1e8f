/*
 * Base of the serializable user revenue rows. Both constructors pass straight to BLReportBase: one
 * takes no arguments and the other reads the transport object through the server.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common
{
    /// <summary>
    /// The base of the revenue rows of users.
    /// </summary>
    [Serializable]
    public abstract class BLRevenueBase : BLReportBase
    {
        protected BLRevenueBase()
        {
        }

        protected BLRevenueBase(TIdentifiableTransportObject transport, IServer server)
            : base(transport, server)
        {
        }
    }
}
