/*
 * Extension that reads the shared part of a transport jackpot into GeneralJackpotSettings. The
 * name is taken as is, the wallet id comes from moneyType, and the current and initial amounts are
 * converted to decimal.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Transport;

public static class GeneralSettingsTransportConverter
{
    public static GeneralJackpotSettings CreateGeneralSettings(this TJackpot transport)
    {
        var walletId = TLConverterBase.GetBaseGUID(transport.moneyType);
        var currentAmount = TLConverter.GetDecimal(transport.currentAmount);
        var initialAmount = TLConverter.GetDecimal(transport.initialAmount);
        return new GeneralJackpotSettings(transport.name, walletId, currentAmount, initialAmount);
    }
}
