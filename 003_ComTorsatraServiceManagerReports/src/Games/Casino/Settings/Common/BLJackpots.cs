/*
 * Keeps a list of jackpot settings together with one overall percent. It can start empty or be
 * built from a TJackpots transport. When turned back into a transport, it carries only the
 * jackpots whose Changed flag is set, plus the percent. Conversion in both directions goes through
 * CasinoJackpotTransportConverter using the same server.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Utils;

using TRANS = Com.Torsatra.ServiceManager.TransportLayer;

using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    internal class BLJackpots : ITransportable<TRANS.TJackpots>
    {
        private readonly IServer server;

        private readonly List<BLJackpotSettings> jackpots = new List<BLJackpotSettings>();
        private double jackpotsPercent;

        public BLJackpots(IServer server)
        {
            this.server = server;
            jackpotsPercent = 0;
        }
        /// <summary>
        /// A null jackpots array in the transport gives an empty list rather than an error.
        /// </summary>
        public BLJackpots(TRANS.TJackpots transport, IServer server)
        {
            this.server = server;

            // convert the jackpots:
            if (transport.jackpots != null)
            {
                foreach (TRANS.TJackpot jack in transport.jackpots)
                    jackpots.Add(CasinoJackpotTransportConverter.CreateCasinoJackpot(jack, server));
            }

            jackpotsPercent = transport.jackpotsPercent;
        }

        public ICollection<BLJackpotSettings> Jackpots
        {
            // Callers see a read-only wrapper, so AddJackpot is the only way to grow the list.
            get { return jackpots.AsReadOnly(); }
        }

        public void AddJackpot(BLJackpotSettings jackpot)
        {
            jackpots.Add(jackpot);
        }

        public double JackpotsPercent
        {
            get { return jackpotsPercent; }
            set { jackpotsPercent = value; }
        }

        private static Boolean FindChangedJackpots(BLJackpotSettings jackpotSettings)
        {
            return jackpotSettings.Changed;
        }

        /// <summary>
        /// The Changed flags are not reset here, so a later call sends the same jackpots again
        /// unless ResetChanged is called on them.
        /// </summary>
        public TRANS.TJackpots CreateTransport()
        {
            TRANS.TJackpots transport = new TRANS.TJackpots();

            if (!CollectionUtils.IsEmpty(jackpots))
            {
                // Find all changed jackpots.
                ICollection<BLJackpotSettings> changedJackpots = jackpots.FindAll(FindChangedJackpots);
                // If no jackpot changed, transport.jackpots is left unset. With three jackpots
                // where one is changed, the array has length 1.
                if (!CollectionUtils.IsEmpty(changedJackpots))
                {
                    transport.jackpots = changedJackpots.Select(
                        (BLJackpotSettings jackpot)
                        => { return CasinoJackpotTransportConverter.ConvertToTransport(jackpot, server); }).ToArray();
                }
            }

            // The percent is sent on every call, whether or not any jackpot changed.
            transport.jackpotsPercent = jackpotsPercent;
            return transport;
        }
    }
}
