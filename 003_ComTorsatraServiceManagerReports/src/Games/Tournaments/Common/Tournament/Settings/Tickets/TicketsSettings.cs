using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Tickets
{
    /// <summary>
    /// What happens to a player's ticket for a tournament he has already entered.
    /// </summary>
    internal enum TicketAutoUsagePolicy
    {
        DoNotUse,

        ReplaceOldOneIfNewStackIsLarger,

        UseForAdditionalBuyIn
    }

    /// <summary>
    /// What a player who entered with a ticket gets back when he unregisters.
    /// </summary>
    internal enum TicketUnregPolicy
    {
        Denied,

        ReturnTicket,

        ReturnTm
    }

    /// <summary>
    /// How a tournament takes tickets: registering ticket holders by itself, using further tickets,
    /// and unregistering.
    /// </summary>
    internal class TicketsSettings
    {
        public TicketsSettings(TourneyTypes tourneyType, bool autoregistration, TicketAutoUsagePolicy autoUsagePolicy, TicketUnregPolicy unregPolicy)
        {
            TourneyType = tourneyType;
            Autoregistration = autoregistration;
            AutoUsagePolicy = autoUsagePolicy;
            UnregPolicy = unregPolicy;
        }

        public TourneyTypes TourneyType { get; }

        public bool Autoregistration { get; }

        public TicketAutoUsagePolicy AutoUsagePolicy { get; }

        public TicketUnregPolicy UnregPolicy { get; }
    }
}
