/*
 * Lists simulator strategies' slot machine sessions with the bot session filter, game name
 * included. Its only difference is that Strategies returns true, so GetTransport sends strategies
 * = true.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
    /// <summary>
    /// The filter of the simulator strategies' slot machine sessions: by game name.
    /// </summary>
    [ClassVersion("1.0")]
    [Serializable]
    internal class StrategySlotMachineSessionReportFilter : BotSlotMachineSessionReportFilter
    {
        protected StrategySlotMachineSessionReportFilter()
        {
        }

        protected StrategySlotMachineSessionReportFilter(IServer server)
            : base(server)
        {
        }

        protected StrategySlotMachineSessionReportFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        /// <summary>
        /// The base GetTransport reads this through the virtual property, which is what sets
        /// strategies in the transport.
        /// </summary>
        protected override bool Strategies => true;
    }
}
