/*
 * Immutable copy of a TGameParametersWizardConfig: flags for which wizard sections may be edited,
 * the GUI variant id and the game name. Each value is read once in the constructor and exposed
 * only through a getter.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLGameParametersWizardConfig
    {
        private readonly bool autocontrolEditable;
        private readonly bool comfortPlayEditable;
        private readonly bool gameMathEditable;
        private readonly BLBaseGUID guiVariantGuid;
        private readonly bool jackpotsEditable;
        private readonly bool coinValueEditable;
        /// <summary>
        /// Copies each flag and the game name as they are; only the GUI variant id is converted,
        /// through TLConverterBase.GetBaseGUID.
        /// </summary>
        public BLGameParametersWizardConfig(TGameParametersWizardConfig transport) {
            autocontrolEditable = transport.autocontrolEditable;
            comfortPlayEditable = transport.comfortPlayEditable;
            gameMathEditable = transport.gameMathEditable;
            guiVariantGuid = TLConverterBase.GetBaseGUID(transport.guiVariantGuid);
            jackpotsEditable = transport.jackpotsEditable;
            coinValueEditable = transport.coinValueEditable;
            gameName = transport.gameName;
        }

        /// <summary>
        /// None of the flags can change after construction, so a different configuration needs a
        /// new transport.
        /// </summary>
        public bool CoinValueEditable
        {
            get { return coinValueEditable; }
        }

        public bool AutocontrolEditable
        {
            get { return autocontrolEditable; }
        }

        public bool ComfortPlayEditable
        {
            get { return comfortPlayEditable; }
        }

        public bool GameMathEditable
        {
            get { return gameMathEditable; }
        }

        public BLBaseGUID GuiVariantGuid
        {
            get { return guiVariantGuid; }
        }

        public bool JackpotsEditable
        {
            get { return jackpotsEditable; }
        }

        /// <summary>
        /// Declared after the getters but set in the constructor along with the other fields.
        /// </summary>
        private readonly string gameName;

        public string GameName
        {
            get
            {
                return gameName;
            }
        }
    }
}
