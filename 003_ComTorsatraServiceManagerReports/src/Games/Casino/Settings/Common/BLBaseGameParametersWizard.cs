/*
 * Business-object side of a game parameters wizard: it holds the autocontrol, game math, jackpots
 * and comfortable play parts and moves them between BL wrappers and a
 * TAbstractGameParametersWizard transport. The transport constructor wraps a part only when the
 * transport carries it. InitTransport writes back only the parts that are not null, so a subclass
 * creates the concrete transport and then calls InitTransport to fill the shared parts. The server
 * is kept for subclasses and is also handed to the jackpots wrapper.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    internal abstract class BLBaseGameParametersWizard: BLBaseLogicTransportable<TAbstractGameParametersWizard>
    {
        private readonly BLAutocontrol autocontrol;
        private BLBaseGameMath gameMath;
        private BLJackpots jackpots;
        private readonly BLComfortablePlay comfortablePlay;

        protected readonly IServer server;

        /// <summary>
        /// A new wizard gets default autocontrol, jackpots and comfortable play, but no game math;
        /// GameMath stays null until it is set.
        /// </summary>
        protected BLBaseGameParametersWizard(IServer server) {
            autocontrol = new BLAutocontrol();
            jackpots = new BLJackpots(server);
            comfortablePlay = new BLComfortablePlay();
            this.server = server;
        }

        /// <summary>
        /// Any part missing from the transport stays null, including the readonly autocontrol and
        /// comfortable play, which cannot be set later.
        /// </summary>
        protected BLBaseGameParametersWizard(TAbstractGameParametersWizard transport, IServer server)
            : base(transport) {
            if (transport.gameMath != null)
            {
                gameMath = TLConverter.GetGameMath(transport.gameMath);
            }

            if (transport.autocontrol != null) {
                autocontrol = new BLAutocontrol(transport.autocontrol);
            }

            if (transport.jackpots != null) {
                jackpots = new BLJackpots(transport.jackpots,server);
            }

            if (transport.comfortablePlay != null) {
                comfortablePlay = new BLComfortablePlay(transport.comfortablePlay);
                // The flag is copied from the game math loaded above, so this step relies on the
                // transport carrying gameMath whenever it carries comfortablePlay.
                comfortablePlay.SupportsComfortablePlay = gameMath.SupportsComfortablePlay;
            }
            this.server = server;
        }

        public BLAutocontrol Autocontrol
        {
            get { return autocontrol; }
        }

        public BLBaseGameMath GameMath
        {
            get { return gameMath; }
            set { gameMath = value; }
        }

        public BLJackpots Jackpots
        {
            get { return jackpots; }
            set { jackpots = value; }
        }

        public BLComfortablePlay ComfortablePlay
        {
            get { return comfortablePlay; }
        }

        public IServer Server
        {
            get { return server; }
        }

        protected void InitTransport(TAbstractGameParametersWizard transport) {
            if (comfortablePlay != null) {
                transport.comfortablePlay = comfortablePlay.CreateTransport();
            }
            if (autocontrol != null) {
                transport.autocontrol = autocontrol.CreateTransport();
            }
            if (jackpots != null) {
                transport.jackpots = jackpots.CreateTransport();
            }
            // Unlike the other parts, game math is converted by TLConverter.PrepareGameMath rather
            // than by its own CreateTransport.
            if (gameMath != null) {
                transport.gameMath = TLConverter.PrepareGameMath(gameMath);
            }
        }
    }
}
