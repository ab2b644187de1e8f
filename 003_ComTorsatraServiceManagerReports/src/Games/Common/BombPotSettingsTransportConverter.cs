/*
 * Converts bomb pot limits between the domain BombPotSettings and the transport TBombPotSettings,
 * field by field, in both directions, so a value sent and read back keeps its maximum ante,
 * minimum ante, maximum period and minimum hands.
 */
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Common
{
    /// <summary>
    /// Bomb pot limits to and from their transport.
    /// </summary>
    internal static class BombPotSettingsTransportConverter
    {
        public static BombPotSettings Create(TBombPotSettings transport)
        {
            return new BombPotSettings(transport.maxAnte, transport.minAnte, transport.maxPeriod, transport.minHands);
        }

        public static TBombPotSettings ConvertToTransport(BombPotSettings settings)
        {
            return new TBombPotSettings
            {
                maxAnte = settings.MaxAnte,
                minAnte = settings.MinAnte,
                maxPeriod = settings.MaxPeriod,
                minHands = settings.MinHands
            };
        }
    }
}
