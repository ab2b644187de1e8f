using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    /// <summary>
    /// Gives a filter field a choice among the wallets jackpots can be kept in: all the server's
    /// wallets.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class JackpotCurrencySelectorAttribute : FilterSelectorAttribute
    {
        public override object CreateSelector(Type fieldType, IServer server)
        {
            return new WalletGroupedMultiSelector(server, WalletAttributes.None);
        }
    }
}
