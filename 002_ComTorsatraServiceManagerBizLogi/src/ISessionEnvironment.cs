/*
 * Session-wide settings: a format provider, a comparer for summable value keys, and flags for
 * copying and exporting data and for a faces admin login.
 */
using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface ISessionEnvironment
    {
        IFormatProvider FormatProvider { get; }

        IComparer<ISummableValueKey> MoneyComparer { get; }

        bool EnableCopyAndExportData { get; }

        bool FacesAdminLoggedIn { get; }
    }
}
