using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.PrivateTables
{
    /// <summary>
    /// A row of the private tables settings: the rake structure the setting links to, if any.
    /// </summary>
    [ClassVersion("1.0")]
    internal class BLPokerPrivateTablesSetting : BLReportBase
    {
        protected BLPokerPrivateTablesSetting(TPokerPrivateTablesSetting transport, IServer server)
            : base(transport, server)
        {
            RakeStructureGuid = TLConverter.GetBaseGUID(transport.rakeStructureId);
        }

        protected BLPokerPrivateTablesSetting()
        {
        }

        /// <summary>
        /// The linked rake structure; null or empty when the setting links none.
        /// </summary>
        public BLBaseGUID RakeStructureGuid { get; }

        public override string GetCaption()
        {
            return "Private tables setting";
        }
    }
}
