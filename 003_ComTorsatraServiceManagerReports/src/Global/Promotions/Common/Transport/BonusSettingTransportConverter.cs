using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common.Transport
{
    /// <summary>
    /// Converts bonus settings both ways between the model and the server transport, dispatched on
    /// their runtime type. No bonus setting stands for none.
    /// </summary>
    internal static class BonusSettingTransportConverter
    {
        public static BLBaseBonusSetting Create(this TBaseBonusSetting transport, IServer server)
        {
            switch (transport)
            {
                case null:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(transport), $"No converter for bonus setting {transport.GetType().Name}");
            }
        }

        public static TBaseBonusSetting ConvertToTransport(this BLBaseBonusSetting setting)
        {
            switch (setting)
            {
                case null:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(setting), $"No converter for bonus setting {setting.GetType().Name}");
            }
        }
    }
}
