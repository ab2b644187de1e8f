/*
 * Filters the private tables settings list with no conditions of its own. GetTransport makes an
 * empty TPokerPrivateTablesSettingFilter and lets the base InitFilter fill the common part. All
 * three constructors are protected and only pass their arguments on to the base.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.PrivateTables
{
    /// <summary>
    /// Filter of the private tables settings list: every setting is listed.
    /// </summary>
    [Serializable]
    [NoPaging]
    [ClassVersion("1.0")]
    internal class BLPokerPrivateTablesSettingFilter : BLReportBaseFilter
    {
        protected BLPokerPrivateTablesSettingFilter(IServer server)
            : base(server)
        {
        }

        protected BLPokerPrivateTablesSettingFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        protected BLPokerPrivateTablesSettingFilter()
        {
        }

        public override object GetTransport()
        {
            var filter = new TPokerPrivateTablesSettingFilter();
            // The result of InitFilter is not used; the object created here is what is returned.
            InitFilter(filter);
            return filter;
        }
    }
}
