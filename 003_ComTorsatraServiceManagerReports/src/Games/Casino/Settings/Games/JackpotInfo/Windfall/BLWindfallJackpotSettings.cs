/*
 * Holds the two ids carried by a windfall jackpot's settings, read from the transport object on
 * construction. CreateTransport writes back only the settings id. The status id is exposed
 * read-only and is used by the jackpot action logic to decide editability.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;

public class BLWindfallJackpotSettings : BLAbstractJackpotSettings
{
    private readonly BLBaseGUID windfallSettingsId;
    private readonly BLBaseGUID windfallStatus;

    public BLWindfallJackpotSettings(TWindfallJackpotSettings windfallJackpotSettings)
    {
        windfallSettingsId = TLConverterBase.GetBaseGUID(windfallJackpotSettings.windfallSettingsId);
        windfallStatus = TLConverterBase.GetBaseGUID(windfallJackpotSettings.windfallStatus);
    }

    public BLBaseGUID WindfallSettingsId => windfallSettingsId;
    public BLBaseGUID WindfallStatus => windfallStatus;

    public override TAbstractJackpotSettings CreateTransport()
    {
        // PrepareGuid converts the business id back to transport form.
        return new TWindfallJackpotSettings { windfallSettingsId = TLConverter.PrepareGuid(windfallSettingsId) };
    }
}
