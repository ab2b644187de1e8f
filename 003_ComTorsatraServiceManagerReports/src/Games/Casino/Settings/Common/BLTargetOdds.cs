/*
 * Copies the odds and a target name out of a TTargetOdds transport and writes them into a new one
 * on demand. Only the odds can be changed; the name is fixed when the object is built.
 */
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;

using TRANS = Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLTargetOdds : ITransportable<TRANS.TTargetOdds>
    {
        private double odds;

        private readonly string specificTargetName;

        public BLTargetOdds(TRANS.TTargetOdds transport)
        {
            odds = transport.odds;
            specificTargetName = transport.specificTargetName;
        }

        public double Odds
        {
            get { return odds; }
            set { odds = value; }
        }

        public string SpecificTargetName { get { return specificTargetName; } }

        /// <summary>
        /// Each call builds a fresh transport from the current odds, so edits made through Odds are
        /// reflected in it.
        /// </summary>
        public TRANS.TTargetOdds CreateTransport()
        {
            return new TRANS.TTargetOdds()
            {
                odds = odds,
                specificTargetName = specificTargetName
            };
        }
    }
}
