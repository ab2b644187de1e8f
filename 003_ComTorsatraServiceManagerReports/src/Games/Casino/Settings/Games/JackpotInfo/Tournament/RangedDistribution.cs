/*
 * The first, second and third place percentages for one range of seat counts. Every instance
 * passes the same checks, including copies made by WithSeatsTo.
 */
using System;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;

public class RangedDistribution
{
    /// <summary>
    /// Starts as a single-seat range [seats, seats]. PrizePoolDistribution later widens it with
    /// WithSeatsTo.
    /// </summary>
    public RangedDistribution(int seats, decimal first, decimal second, decimal third)
        : this(new SeatsRange(seats, seats), first, second, third)
    {
    }

    private RangedDistribution(SeatsRange seats, decimal first, decimal second, decimal third)
    {
        // The test looks only at From, so a widened range such as [2,9] with a nonzero third share
        // is also rejected.
        if (seats.From == 2 && third > 0)
        {
            throw new ArgumentOutOfRangeException(nameof(third), "There is no third place for two seats");
        }

        // Exact decimal equality, so 75 + 15 + 10 passes but 75 + 15 + 9.99 throws.
        if (first + second + third != 100)
        {
            throw new LogicException("sum of percents must be equal to 100");
        }

        Seats = seats;
        First = first;
        Second = second;
        Third = third;
    }

    public SeatsRange Seats { get; }
    public decimal First { get; }
    public decimal Second { get; }
    public decimal Third { get; }

    public RangedDistribution WithSeatsTo(int seatsTo)
    {
        return new RangedDistribution(Seats.WithTo(seatsTo), First, Second, Third);
    }
}
