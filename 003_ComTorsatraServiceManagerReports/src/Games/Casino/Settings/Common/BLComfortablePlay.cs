/*
 * Comfortable play settings. The maximum loss chain moves to and from a TComfortablePlay
 * transport.
 */
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLComfortablePlay : ITransportable<TComfortablePlay>
    {
        /// <summary>
        /// This flag is not part of the transport; the wizard copies it from the game math after
        /// loading.
        /// </summary>
        private bool supportsComfortablePlay;
        private int maxLossChain;
        /// <summary>
        /// Starts with a loss chain of zero and the supports flag false.
        /// </summary>
        public BLComfortablePlay() {
            maxLossChain = 0;
        }

        public BLComfortablePlay(TComfortablePlay trasport) {
            maxLossChain = trasport.maxLossChain;
        }

        public int MaxLossChain
        {
            get { return maxLossChain; }
            set { maxLossChain = value; }
        }

        public TComfortablePlay CreateTransport() {
            return new TComfortablePlay {
                                            maxLossChain = maxLossChain
                                        };
        }

        public bool SupportsComfortablePlay {
            get { return supportsComfortablePlay; }
            set { supportsComfortablePlay = value; }
        }
    }
}
