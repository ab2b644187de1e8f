/*
 * Filters slot machine session reports by game name and turns the filter into the server's
 * TBotSlotMachineSessionFilter. The same transport type serves both bots' and simulator
 * strategies' sessions. The virtual Strategies flag sets the transport's strategies field, and a
 * subclass overrides it to switch to strategies.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
    /// <summary>
    /// The filter of the bots' slot machine sessions: by game name.
    /// </summary>
    [ClassVersion("1.0")]
    [Serializable]
    internal class BotSlotMachineSessionReportFilter : BLReportBaseFilter
    {
        /// <summary>
        /// Backs GameName and is copied into the transport without being changed; it may be null.
        /// </summary>
        private string gameName;

        protected BotSlotMachineSessionReportFilter()
        {
        }

        protected BotSlotMachineSessionReportFilter(IServer server)
            : base(server)
        {
        }

        protected BotSlotMachineSessionReportFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        /// <summary>
        /// Whether the sessions listed are the simulator strategies' rather than the bots'.
        /// </summary>
        protected virtual bool Strategies => false;

        public override object GetTransport()
        {
            // Strategies is read through the virtual property, so a subclass's override decides
            // the value sent.
            var result = new TBotSlotMachineSessionFilter { strategies = Strategies, gameName = gameName };
            // InitFilter gets the same object after its own fields are set, and that object is
            // returned.
            InitFilter(result);
            return result;
        }

        [FilterCategory]
        [DisplayText("Game name")]
        [EditMaskString(EditMaskKeys.FullText)]
        public string GameName
        {
            get => gameName;
            set => gameName = value;
        }

        public override string[] GetOrderProperties()
        {
            // The property is named as a string, so renaming GameName needs this to change too.
            return new[] { "GameName" };
        }
    }
}
