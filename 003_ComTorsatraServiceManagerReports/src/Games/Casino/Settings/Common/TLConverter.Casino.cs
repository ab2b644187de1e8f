using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games;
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

        /// <summary>
        /// A casino game's player options in its wallet; null for a game without them.
        /// </summary>
        internal static CasinoGameSettingsParameter GetCasinoGameParameters(TCasinoGameParameters parameters, BLBaseGUID walletId, string currencyCode)
        {
            if (parameters == null)
            {
                return null;
            }

            var autoplay = parameters.autoplay;
            return new CasinoGameSettingsParameter
            {
                WalletType = walletId,
                CurrencyCode = currencyCode,
                PayoutPercent = parameters.payoutPercent,
                AvailablePayoutPercent = parameters.availablePayoutPercents,
                MinimumReelSpinTime = parameters.minimumReelSpinTime,
                DoubleUp = parameters.doubleUp,
                Autoplay = autoplay == null ? null : new CasinoAutoplayParameters
                {
                    Enabled = autoplay.enabled,
                    MaximumSpins = autoplay.maximumSpins,
                    TotalLossLimits = GetAutoplayLimit(autoplay.totalLossLimits),
                    SingleWinLimits = GetAutoplayLimit(autoplay.singleWinLimits)
                }
            };
        }

        /// <summary>
        /// The player options to send; the payout percents the game can be set to are the server's
        /// and are not sent.
        /// </summary>
        internal static TCasinoGameParameters PrepareCasinoGameParameters(CasinoGameSettingsParameter parameters)
        {
            if (parameters == null)
            {
                return null;
            }

            var autoplay = parameters.Autoplay;
            return new TCasinoGameParameters
            {
                payoutPercent = parameters.PayoutPercent,
                minimumReelSpinTime = parameters.MinimumReelSpinTime,
                doubleUp = parameters.DoubleUp,
                autoplay = autoplay == null ? null : new TCasinoAutoplayParameters
                {
                    enabled = autoplay.Enabled,
                    maximumSpins = autoplay.MaximumSpins?.ToArray(),
                    totalLossLimits = PrepareAutoplayLimit(autoplay.TotalLossLimits),
                    singleWinLimits = PrepareAutoplayLimit(autoplay.SingleWinLimits)
                }
            };
        }

        private static CasinoAutoplayLimit GetAutoplayLimit(TCasinoAutoplayLimit limit)
        {
            return limit == null ? null : new CasinoAutoplayLimit(limit.values.GetDecimalArray(), limit.required);
        }

        private static TCasinoAutoplayLimit PrepareAutoplayLimit(CasinoAutoplayLimit limit)
        {
            return limit == null ? null : new TCasinoAutoplayLimit { values = limit.Values.PrepareDecimalArray(), required = limit.Required };
        }
    }
}
