/*
 * Carries the buy-in and fee amounts. When built with no arguments it marks a freeroll instead;
 * the two-argument constructor leaves IsFreeroll false.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn
{
    internal class BuyInFeeChangedMessage
    {
        public BuyInFeeChangedMessage()
        {
	        IsFreeroll = true;
        }

        public BuyInFeeChangedMessage(decimal buyIn, decimal fee)
        {
            BuyIn = buyIn;
            Fee = fee;
        }

        public decimal BuyIn { get; }
        public decimal Fee { get; }
        public bool IsFreeroll {get;}
    }
}
