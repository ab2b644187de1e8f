/*
 * Sit'n'Go setting report object for poker that passes its transport settings and server straight
 * to the base report class. Its public constructor takes Chinese poker transport settings, and
 * protected constructors take general poker settings or nothing. It overrides only the caption and
 * GetOrderProperties, whose nameof entries keep the property order tied to the real member names,
 * from the setting id through the played count.
 */
using System.Security.Permissions;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Report.SitNGo;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go
{
    [ClassVersion("1.39")]
    internal class BLSitNGo:BLBaseSitNGoSettingReport
    {
        public BLSitNGo(TChinesePokerTournamentSettings transport, IServer server)
            : base(transport, server)
        { }

        protected BLSitNGo(TPokerTournamentSettings transport, IServer server) : base(transport, server)
        {
        }

        protected BLSitNGo()
        {
        }

        public override string GetCaption()
        {
            return "Poker Sit'n'Go";
        }

        /// <summary>
        /// A new array is built on each call, so callers can change the result without affecting
        /// later calls.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[]
            {
                nameof(SiNGoSettingId),
                nameof(Name),
                nameof(SeriesId),
                nameof(SeriesName),
                nameof(BountyJpName),
                nameof(Status),
                nameof(Attributes),
                nameof(Tags),
                nameof(CurrencyCode),
                nameof(Game),
                nameof(Seats),
                nameof(BuyInCostDetails),
                nameof(RebuyCostDetails),
                nameof(AddonCostDetails),
                nameof(GuaranteedPrize),
                nameof(PayoutTableName),
                nameof(LevelLength),
                nameof(MinPlayers),
                nameof(ChipsPerPlayer),
                nameof(AccessRuleName),
                nameof(Played),
            };
        }
    }
}
