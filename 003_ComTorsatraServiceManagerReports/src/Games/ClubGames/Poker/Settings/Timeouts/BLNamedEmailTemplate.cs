/*
 * Keeps the id and name of a named email template read from its transport form and turns them back
 * into a fresh TNamedEmailTemplate on request. The name is held privately and leaves the object
 * only through CreateTransport.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    public class BLNamedEmailTemplate : ITransportable<TNamedEmailTemplate>
    {
        private readonly string name;

        public BLNamedEmailTemplate(TNamedEmailTemplate template)
        {
            this.name = template.name;
            this.Id = template.guid.GetBaseGUID();
        }

        public BLBaseGUID Id { get; }

        /// <summary>
        /// Each call builds a new transport object, so a caller can change the result without
        /// touching this instance.
        /// </summary>
        public TNamedEmailTemplate CreateTransport()
        {
            var transport = new TNamedEmailTemplate();
            transport.guid = this.Id.PrepareGuid();
            transport.name = this.name.PrepareString();
            return transport;
        }
    }
}
