using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    /// <summary>
    /// The ticket expiration reminder: the email template it sends, and how long before the expiry
    /// (Period periods of PeriodType) it is sent; no PeriodType means no reminder.
    /// </summary>
    public class BLTicketExpirationReminderConfig : ITransportable<TTicketExpirationReminderConfig>
    {
        public BLTicketExpirationReminderConfig(TTicketExpirationReminderConfig transport)
        {
            Template = transport.template == null ? null : new BLNamedEmailTemplate(transport.template);
            Period = transport.period;
            PeriodType = transport.periodType.GetBaseGUID();
        }

        public BLNamedEmailTemplate Template { get; }

        public int Period { get; set; }

        public BLBaseGUID PeriodType { get; set; }

        public TTicketExpirationReminderConfig CreateTransport()
        {
            return new TTicketExpirationReminderConfig
            {
                template = Template?.CreateTransport(),
                period = Period,
                periodType = PeriodType?.PrepareGuid()
            };
        }
    }
}
