/*
 * Base for game math settings: a payout percent and four feature flags, read from a
 * TAbstractGameMath transport. A subclass creates its own transport type in CreateTransport and
 * calls InitTrasport to fill the shared fields.
 */
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public abstract class BLBaseGameMath : ITransportable<TAbstractGameMath>
    {
        private double payoutPercent;
        private bool supportsNaturalGame;
        private bool supportsPayoutPercent;
        private bool usePayoutPercent;
        private bool supportsComfortablePlay;

        public abstract TAbstractGameMath CreateTransport();

        /// <summary>
        /// Sets only the payout percent; all flags keep the default false.
        /// </summary>
        public BLBaseGameMath() {
            payoutPercent = 0;
        }

        /// <summary>
        /// Reads all five values straight from the transport's fields, so the argument must not be
        /// null.
        /// </summary>
        public BLBaseGameMath(TAbstractGameMath gameMath) {
            payoutPercent = gameMath.payoutPercent;
            supportsNaturalGame = gameMath.supportsNaturalGame;
            supportsPayoutPercent = gameMath.supportsPayoutPercent;
            usePayoutPercent = gameMath.usePayoutPercent;
            supportsComfortablePlay = gameMath.supportsComfortablePlay;
        }

        public double PayoutPercent
        {
            get { return payoutPercent; }
            set { payoutPercent = value; }
        }

        /// <summary>
        /// Writes back only payoutPercent and usePayoutPercent. The three supports flags are read
        /// from a transport but are not copied into one here.
        /// </summary>
        protected void InitTrasport(TAbstractGameMath abstractGameMath) {
            abstractGameMath.payoutPercent = payoutPercent;
            abstractGameMath.usePayoutPercent = usePayoutPercent;
        }

        public bool SupportsNaturalGame {
            get { return supportsNaturalGame; }
            set { supportsNaturalGame = value; }
        }

        public bool SupportsPayoutPercent {
            get { return supportsPayoutPercent; }
            set { supportsPayoutPercent = value; }
        }

        public bool UsePayoutPercent {
            get { return usePayoutPercent; }
            set { usePayoutPercent = value; }
        }

        public bool SupportsComfortablePlay {
            get { return supportsComfortablePlay; }
            set { supportsComfortablePlay = value; }
        }
    }
}
