/*
 * Uses the Sit'n'Go filter's name and status fields for the windfall settings list and swaps only
 * the transport type.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall
{
    /// <summary>
    /// Filter of the poker windfall settings list: a name mask and the settings' statuses.
    /// </summary>
    [Serializable]
    [Paging]
    [ClassVersion("1.0")]
    internal class BLPokerWindfallSettingsFilter : BLSitNGoFilter
    {
        public BLPokerWindfallSettingsFilter(IServer server) : base(server)
        {
        }

        protected BLPokerWindfallSettingsFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        protected BLPokerWindfallSettingsFilter()
        {
        }

        /// <summary>
        /// The base GetTransport calls this, so the name and statuses are filled into a
        /// TPokerWindfallSettingsFilter.
        /// </summary>
        protected override TSitNGoSettingsFilter CreateTransport()
        {
            return new TPokerWindfallSettingsFilter();
        }
    }
}
