/*
 * Casino game math: adds the allowed payout percents read from a TCasinoGameMath to the shared
 * math settings.
 */
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    internal class BLCasinoGameMath : BLBaseGameMath
    {
        private readonly double[] allowedPayoutPercents;

        public BLCasinoGameMath() {
        }

        public BLCasinoGameMath(TCasinoGameMath gameMath)
            : base(gameMath) {
            allowedPayoutPercents = gameMath.allowedPayoutPercents;
        }

        public double[] AllowedPayoutPercents
        {
            get { return allowedPayoutPercents; }
        }

        /// <summary>
        /// Fills only the shared fields through InitTrasport; the allowed percents are not written
        /// back.
        /// </summary>
        public override TAbstractGameMath CreateTransport() {
            var transport = new TCasinoGameMath();
            InitTrasport(transport);
            return transport;
        }
    }
}
