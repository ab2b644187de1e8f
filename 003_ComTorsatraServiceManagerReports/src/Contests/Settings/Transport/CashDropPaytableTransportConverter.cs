/*
 * Converts a transport cash-drop paytable into the business model as soon as the converter is
 * constructed, and exposes the result through Paytable.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Transport;

internal class CashDropPaytableTransportConverter
{
    public CashDropPaytableTransportConverter(TCashDropPaytable transport, IServer server)
    {
        Paytable = Create(transport, server);
    }

    public CashDropPaytable Paytable { get; }

    /// <summary>
    /// The prize type GUID is mapped to its enum through the prize type ids cached for this
    /// server's session. The amount becomes nullable money, and the active jackpot is copied as is.
    /// </summary>
    private static CashDropPaytable Create(TCashDropPaytable transport, IServer server)
    {
        var prizeTypeEnumConverter = new CashDropPrizeTypeEnumConverter(SessionDataCache.Instance[server].Constants.CashDropPrizeTypeIds);

        var prizeTypeId = TLConverterBase.GetBaseGUID(transport.prizeType);

        return new CashDropPaytable(
            prizeTypeEnumConverter.CreateEnum(prizeTypeId),
            TLConverter.GetMoneyNullable(transport.amount),
            transport.activeJackpot);
    }
}
