/*
 * Concrete game parameters wizard. On top of the shared wizard parts it holds additional game
 * table settings, which it reads through TLConverter when built from a TGameParametersWizard and
 * writes back in ConverToTransport.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    internal class BLGameParametersWizard : BLBaseGameParametersWizard
    {
        private readonly BLAdditionalGameSettings additionalGameSettings;

        public BLGameParametersWizard(TGameParametersWizard transport, IServer server)
            : base(transport, server) {
            additionalGameSettings = TLConverter.GetAdditionalGameSettings(transport.additionalGameTableSettings);
        }

        public BLAdditionalGameSettings AdditionalGameSettings
        {
            get { return additionalGameSettings; }
        }

        /// <summary>
        /// Fills the shared parts through InitTransport first, then adds the table settings only
        /// when they exist.
        /// </summary>
        protected override TAbstractGameParametersWizard ConverToTransport() {
            var transport = new TGameParametersWizard();
            InitTransport(transport);

            if (additionalGameSettings != null) {
                transport.additionalGameTableSettings = additionalGameSettings.CreateTransport();
            }
            return transport;
        }
    }
}
