/*
 * Turns a TCasinoJackpotSettings transport into typed properties and rebuilds the transport from
 * them. The percent arrives as a percentage and is kept as a fraction. Nullable simulated and
 * botPeriodSeconds fall back to false and 0. Money and decimal fields pass through TLConverter's
 * Get methods on the way in and its Prepare methods on the way out. BLJackpotSettings wraps this
 * object and changes its settable properties.
 */
using Com.Torsatra.ServiceManager.BizLogic;

using Com.Torsatra.ServiceManager.Reports.Common;

using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;

using TRANS = Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class CasinoJackpotSettings : BLAbstractJackpotSettings
    {
        public CasinoJackpotSettings(TRANS.TCasinoJackpotSettings transport, IServer server)
        {
            // For example, 2.5 becomes 0.025. The 100d divisor keeps the division in floating
            // point.
            Percent = transport.percent / 100d;

            Simulated = transport.simulated.GetValueOrDefault();
            SimulatedAmount = TLConverter.GetMoney(transport.simulatedAmount, false);
            SingleIncreaseByBots = TLConverter.GetDecimal(transport.singleIncreaseByBots);
            BotPeriodSeconds = transport.botPeriodSeconds.GetValueOrDefault();
            // The owner object is built here once and is the one edited through
            // BLJackpotSettings.OwnerName, so a rename reaches the transport through
            // GameOwner.CreateTransport.
            GameOwner = new BLGameOwner(transport.owner, server);
            Number = transport.number;

            UpperBoundForBotToHitJackpot = TLConverter.GetMoney(transport.upperBoundForBotToHitJackpot, false);
            LowerBoundForBotToHitJackpot = TLConverter.GetMoney(transport.lowerBoundForBotToHitJackpot, false);
        }

        public double Percent { get; }

        public bool Simulated { get; set; }

        public Money SimulatedAmount { get; set; }

        public BLGameOwner GameOwner { get; }

        public decimal SingleIncreaseByBots { get; set; }

        public int BotPeriodSeconds { get; }

        public int Number { get; }

        public Money LowerBoundForBotToHitJackpot { get; set; }

        public Money UpperBoundForBotToHitJackpot { get; set; }

        /// <summary>
        /// Sends Percent back as the server's percentage, e.g. the fraction 0.025 goes out as 2.5.
        /// </summary>
        public override TRANS.TAbstractJackpotSettings CreateTransport()
        {
            // Percent, BotPeriodSeconds and Number are read-only, so they go back out exactly as
            // they were read, apart from the percent scaling.
            return new TRANS.TCasinoJackpotSettings()
            {
                percent = Percent * 100d,
                simulated = Simulated,
                simulatedAmount = TLConverter.PrepareMoney(SimulatedAmount),
                singleIncreaseByBots = TLConverter.PrepareDecimal(SingleIncreaseByBots),
                botPeriodSeconds = BotPeriodSeconds,
                owner = GameOwner.CreateTransport(),
                number = Number,
                lowerBoundForBotToHitJackpot = TLConverter.PrepareMoney(LowerBoundForBotToHitJackpot),
                upperBoundForBotToHitJackpot = TLConverter.PrepareMoney(UpperBoundForBotToHitJackpot)
            };
        }
    }
}
