using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Conversions of a casino game's parameters; they are part of the casino settings and are
    /// built with them.
    /// </summary>
    public static partial class TLConverter
    {
        /// <summary>
        /// The game math of the transport's kind; an unknown kind throws.
        /// </summary>
        internal static BLBaseGameMath GetGameMath(TAbstractGameMath gameMath)
        {
            switch (gameMath)
            {
                case TCasinoGameMath casinoGameMath:
                    return new BLCasinoGameMath(casinoGameMath);
                default:
                    throw new LogicException("Unknown game math type: " + gameMath.GetType());
            }
        }

        internal static TAbstractGameMath PrepareGameMath(BLBaseGameMath gameMath)
        {
            return gameMath.CreateTransport();
        }

        /// <summary>
        /// The additional table settings of the transport; null for none. No kind of them is
        /// known to the casino settings, so any other throws.
        /// </summary>
        internal static BLAdditionalGameSettings GetAdditionalGameSettings(TAdditionalGameTableSettings settings)
        {
            if (settings == null)
            {
                return null;
            }

            throw new LogicException("Unknown additional game settings type: " + settings.GetType());
        }
    }
}
