using System;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    /// <summary>
    /// The pseudonyms' config: the pseudonyms loaded before the horizon are removed.
    /// </summary>
    internal class BLPseudonymConfig : ITransportable<TPseudonymConfig>
    {
        public BLPseudonymConfig(DateTime horizon)
        {
            Horizon = horizon;
        }

        public DateTime Horizon { get; }

        public TPseudonymConfig CreateTransport()
            => new TPseudonymConfig { horizon = Horizon };
    }
}
