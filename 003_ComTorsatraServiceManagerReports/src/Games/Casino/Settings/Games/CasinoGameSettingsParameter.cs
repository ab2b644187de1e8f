using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// A casino game's player options in one wallet: payout percent, autoplay, double-up and the
    /// minimum reel spin time. An option the game lacks is null.
    /// </summary>
    public class CasinoGameSettingsParameter
    {
        public BLBaseGUID WalletType { get; set; }

        public string CurrencyCode { get; set; }

        public int? PayoutPercent { get; set; }

        /// <summary>
        /// The payout percents the game can be set to; null when only the current one is offered.
        /// </summary>
        public IReadOnlyList<int>? AvailablePayoutPercent { get; set; }

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public int? MinimumReelSpinTime { get; set; }

        public bool? DoubleUp { get; set; }

        public CasinoAutoplayParameters? Autoplay { get; set; }
    }

    /// <summary>
    /// A casino game's autoplay: whether it is on, the spin counts a player can choose, and the
    /// loss and single win limits a player can stop it at.
    /// </summary>
    public class CasinoAutoplayParameters
    {
        public bool Enabled { get; set; }

        public IReadOnlyList<int>? MaximumSpins { get; set; }

        public CasinoAutoplayLimit? TotalLossLimits { get; set; }

        public CasinoAutoplayLimit? SingleWinLimits { get; set; }
    }

    /// <summary>
    /// The amounts an autoplay limit can be chosen from, and whether a player must choose one.
    /// </summary>
    public class CasinoAutoplayLimit
    {
        public CasinoAutoplayLimit(IReadOnlyList<decimal> values, bool required)
        {
            Values = values;
            Required = required;
        }

        public IReadOnlyList<decimal> Values { get; }

        public bool Required { get; }
    }
}
