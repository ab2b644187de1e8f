using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the kinds of tournament start schedule.
    /// </summary>
    public class BLScheduleTypes
    {
        public BLScheduleTypes(TScheduleTypes transport)
        {
            Once = transport?.once.GetBaseGUID();
            Hourly = transport?.hourly.GetBaseGUID();
            Daily = transport?.daily.GetBaseGUID();
            Weekly = transport?.weekly.GetBaseGUID();
            Monthly = transport?.monthly.GetBaseGUID();
        }

        public BLBaseGUID Once { get; }

        public BLBaseGUID Hourly { get; }

        public BLBaseGUID Daily { get; }

        public BLBaseGUID Weekly { get; }

        public BLBaseGUID Monthly { get; }
    }

    /// <summary>
    /// The ids of the weeks of a month a monthly schedule can start in.
    /// </summary>
    public class BLDayOfMonthTypes
    {
        public BLDayOfMonthTypes(TDayOfMonthTypes transport)
        {
            First = transport?.first.GetBaseGUID();
            Second = transport?.second.GetBaseGUID();
            Third = transport?.third.GetBaseGUID();
            Fourth = transport?.fourth.GetBaseGUID();
            Last = transport?.last.GetBaseGUID();
        }

        public BLBaseGUID First { get; }

        public BLBaseGUID Second { get; }

        public BLBaseGUID Third { get; }

        public BLBaseGUID Fourth { get; }

        public BLBaseGUID Last { get; }
    }

    /// <summary>
    /// The ids of the kinds of payout table.
    /// </summary>
    public class BLPayoutStructureTypes
    {
        public BLPayoutStructureTypes(TPayoutStructureTypes transport)
        {
            CashByPlace = transport?.cashByPlace.GetBaseGUID();
            CashProportionalToChips = transport?.cashProportionalToChips.GetBaseGUID();
            TicketsByPrizePool = transport?.ticketsByPrizePool.GetBaseGUID();
            TicketsForSurviving = transport?.ticketsForSurviving.GetBaseGUID();
            Windfall = transport?.windfall.GetBaseGUID();
            Manual = transport?.manual.GetBaseGUID();
            FixedCash = transport?.fixedCash.GetBaseGUID();
        }

        public BLBaseGUID CashByPlace { get; }

        public BLBaseGUID CashProportionalToChips { get; }

        public BLBaseGUID TicketsByPrizePool { get; }

        public BLBaseGUID TicketsForSurviving { get; }

        public BLBaseGUID Windfall { get; }

        public BLBaseGUID Manual { get; }

        public BLBaseGUID FixedCash { get; }
    }

    /// <summary>
    /// The ids of the kinds of ticket a fixed payout table gives.
    /// </summary>
    public class BLPayoutTicketTypes
    {
        public BLPayoutTicketTypes(TPayoutTicketTypes transport)
        {
            TournamentTicket = transport?.tournamentTicket.GetBaseGUID();
            CashTicket = transport?.cashTicket.GetBaseGUID();
        }

        public BLBaseGUID TournamentTicket { get; }

        public BLBaseGUID CashTicket { get; }
    }

    /// <summary>
    /// The ids of the rules a canceled tournament's prizes can be distributed by.
    /// </summary>
    public class BLPrizesDistributionRules
    {
        public BLPrizesDistributionRules(TPrizesDistributionRules transport)
        {
            HalfEquallyHalfByChips = transport?.halfEquallyHalfByChips.GetBaseGUID();
            LowestPrizeRestByChips = transport?.lowestPrizeRestByChips.GetBaseGUID();
            ReturnContributions = transport?.returnContributions.GetBaseGUID();
            TakePrizePoolToHouse = transport?.takePrizePoolToHouse.GetBaseGUID();
            TicketToAll = transport?.ticketToAll.GetBaseGUID();
        }

        public BLBaseGUID HalfEquallyHalfByChips { get; }

        public BLBaseGUID LowestPrizeRestByChips { get; }

        public BLBaseGUID ReturnContributions { get; }

        public BLBaseGUID TakePrizePoolToHouse { get; }

        public BLBaseGUID TicketToAll { get; }
    }

    /// <summary>
    /// The ids of the statuses of a tournament setting.
    /// </summary>
    public class BLTourneySettingsStatuses
    {
        public BLTourneySettingsStatuses(TTourneySettingsStatuses transport)
        {
            Virgin = transport?.virgin.GetBaseGUID();
            Active = transport?.active.GetBaseGUID();
            Closed = transport?.closed.GetBaseGUID();
        }

        public BLBaseGUID Virgin { get; }

        public BLBaseGUID Active { get; }

        public BLBaseGUID Closed { get; }
    }

    /// <summary>
    /// The ids of the statuses of a tournament.
    /// </summary>
    public class BLTournamentStatuses
    {
        public BLTournamentStatuses(TTournamentStatuses transport)
        {
            Announced = transport?.announced.GetBaseGUID();
            Registering = transport?.registering.GetBaseGUID();
            Seating = transport?.seating.GetBaseGUID();
            LateRegistration = transport?.lateRegistration.GetBaseGUID();
            Running = transport?.running.GetBaseGUID();
            Dealing = transport?.dealing.GetBaseGUID();
            Paused = transport?.paused.GetBaseGUID();
            Completed = transport?.completed.GetBaseGUID();
            Cancelling = transport?.cancelling.GetBaseGUID();
            CanceledBeforeStart = transport?.canceledBeforeStart.GetBaseGUID();
            CanceledAfter = transport?.canceledAfter.GetBaseGUID();
        }

        public BLBaseGUID Announced { get; }

        public BLBaseGUID Registering { get; }

        public BLBaseGUID Seating { get; }

        public BLBaseGUID LateRegistration { get; }

        public BLBaseGUID Running { get; }

        public BLBaseGUID Dealing { get; }

        public BLBaseGUID Paused { get; }

        public BLBaseGUID Completed { get; }

        public BLBaseGUID Cancelling { get; }

        public BLBaseGUID CanceledBeforeStart { get; }

        public BLBaseGUID CanceledAfter { get; }
    }

    /// <summary>
    /// The ids of the kinds of knockout of a tournament.
    /// </summary>
    public class BLKnockoutTypes
    {
        public BLKnockoutTypes(TKnockoutTypes transport)
        {
            None = transport?.none.GetBaseGUID();
            Single = transport?.single.GetBaseGUID();
            Multiple = transport?.multiple.GetBaseGUID();
        }

        public BLBaseGUID None { get; }

        public BLBaseGUID Single { get; }

        public BLBaseGUID Multiple { get; }
    }

    /// <summary>
    /// The ids of the kinds of late registration of a tournament: a plain one, or one that protects
    /// the players registered late.
    /// </summary>
    public class BLLateRegistrationTypes
    {
        public BLLateRegistrationTypes(TLateRegistrationTypes transport)
        {
            Regular = transport?.regular.GetBaseGUID();
            WithProtection = transport?.withProtection.GetBaseGUID();
        }

        public BLBaseGUID Regular { get; }

        public BLBaseGUID WithProtection { get; }
    }

    /// <summary>
    /// The ids of the kinds of tournament password.
    /// </summary>
    public class BLPasswordTypes
    {
        public BLPasswordTypes(TPasswordTypes transport)
        {
            NoPassword = transport?.noPassword.GetBaseGUID();
            SingleForAll = transport?.singleForAll.GetBaseGUID();
            IndividualForEach = transport?.individualForEach.GetBaseGUID();
        }

        public BLBaseGUID NoPassword { get; }

        public BLBaseGUID SingleForAll { get; }

        public BLBaseGUID IndividualForEach { get; }
    }

    /// <summary>
    /// The ids of the kinds of tournament break schedule; a live tournament has none.
    /// </summary>
    public class BLTournamentBreakType
    {
        public BLTournamentBreakType(TTournamentBreakTypes transport)
        {
            None = transport?.none.GetBaseGUID();
        }

        public BLBaseGUID None { get; }
    }

    /// <summary>
    /// The ids of whom a tournament's result is sent to: the players in the prizes, or the first
    /// places.
    /// </summary>
    public class BLTournamentResultNotificationType
    {
        public BLTournamentResultNotificationType(TTournamentResultNotificationTypes transport)
        {
            InPrizes = transport?.inPrizes.GetBaseGUID();
            OnFirst = transport?.onFirst.GetBaseGUID();
        }

        public BLBaseGUID InPrizes { get; }

        public BLBaseGUID OnFirst { get; }
    }

    /// <summary>
    /// The kinds of ban a player of a canceled tournament can be under, as the payouts preview
    /// names them.
    /// </summary>
    public class BLBanTypes
    {
    }

    /// <summary>
    /// The statuses of a player's ban, as the payouts preview names them.
    /// </summary>
    public class BLBanStatuses
    {
    }
}
