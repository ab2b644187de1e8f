using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The ids of the kinds of tournament start schedule.
    /// </summary>
    [Serializable]
    public class TScheduleTypes : TBaseTransportObject
    {
        public TGuid once;

        public TGuid hourly;

        public TGuid daily;

        public TGuid weekly;

        public TGuid monthly;
    }

    /// <summary>
    /// The ids of the weeks of a month a monthly schedule can start in.
    /// </summary>
    [Serializable]
    public class TDayOfMonthTypes : TBaseTransportObject
    {
        public TGuid first;

        public TGuid second;

        public TGuid third;

        public TGuid fourth;

        public TGuid last;
    }

    /// <summary>
    /// The ids of the kinds of payout table.
    /// </summary>
    [Serializable]
    public class TPayoutStructureTypes : TBaseTransportObject
    {
        public TGuid cashByPlace;

        public TGuid cashProportionalToChips;

        public TGuid ticketsByPrizePool;

        public TGuid ticketsForSurviving;

        public TGuid windfall;

        public TGuid manual;

        public TGuid fixedCash;
    }

    /// <summary>
    /// The ids of the kinds of ticket a fixed payout table gives.
    /// </summary>
    [Serializable]
    public class TPayoutTicketTypes : TBaseTransportObject
    {
        public TGuid tournamentTicket;

        public TGuid cashTicket;
    }

    /// <summary>
    /// The ids of the rules a canceled tournament's prizes can be distributed by.
    /// </summary>
    [Serializable]
    public class TPrizesDistributionRules : TBaseTransportObject
    {
        public TGuid halfEquallyHalfByChips;

        public TGuid lowestPrizeRestByChips;

        public TGuid returnContributions;

        public TGuid takePrizePoolToHouse;

        public TGuid ticketToAll;
    }

    /// <summary>
    /// The ids of the statuses of a tournament setting.
    /// </summary>
    [Serializable]
    public class TTourneySettingsStatuses : TBaseTransportObject
    {
        public TGuid virgin;

        public TGuid active;

        public TGuid closed;
    }

    /// <summary>
    /// The ids of the statuses of a tournament.
    /// </summary>
    [Serializable]
    public class TTournamentStatuses : TBaseTransportObject
    {
        public TGuid announced;

        public TGuid registering;

        public TGuid seating;

        public TGuid lateRegistration;

        public TGuid running;

        public TGuid dealing;

        public TGuid paused;

        public TGuid completed;

        public TGuid cancelling;

        public TGuid canceledBeforeStart;

        public TGuid canceledAfter;
    }

    /// <summary>
    /// The ids of the kinds of knockout of a tournament.
    /// </summary>
    [Serializable]
    public class TKnockoutTypes : TBaseTransportObject
    {
        public TGuid none;

        public TGuid single;

        public TGuid multiple;
    }

    /// <summary>
    /// The ids of the kinds of late registration of a tournament: a plain one, or one that protects
    /// the players registered late.
    /// </summary>
    [Serializable]
    public class TLateRegistrationTypes : TBaseTransportObject
    {
        public TGuid regular;

        public TGuid withProtection;
    }

    /// <summary>
    /// The ids of the kinds of tournament password.
    /// </summary>
    [Serializable]
    public class TPasswordTypes : TBaseTransportObject
    {
        public TGuid noPassword;

        public TGuid singleForAll;

        public TGuid individualForEach;
    }

    /// <summary>
    /// The ids of the kinds of tournament break schedule.
    /// </summary>
    [Serializable]
    public class TTournamentBreakTypes : TBaseTransportObject
    {
        public TGuid none;
    }

    /// <summary>
    /// The ids of whom a tournament's result is sent to.
    /// </summary>
    [Serializable]
    public class TTournamentResultNotificationTypes : TBaseTransportObject
    {
        public TGuid inPrizes;

        public TGuid onFirst;
    }
}
