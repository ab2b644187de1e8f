/*
 * Holds the prize split per seat count, where each entry covers a contiguous run of seat counts up
 * to the start of the next entry.
 */
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;

public class PrizePoolDistribution
{
    private readonly List<RangedDistribution> ranges;

    public PrizePoolDistribution(IEnumerable<RangedDistribution> ranges)
    {
        this.ranges = new List<RangedDistribution>();

        // Sorting first lets each entry's upper bound come from its successor. For example, inputs
        // at 2 and 3 seats become [2,2] and [3,9]. Two inputs with the same From give an upper
        // bound below From, and SeatsRange then throws. Empty input gives an empty list.
        var rangesList = ranges.OrderBy(range => range.Seats.From).ToList();
        int count = rangesList.Count;

        for (int i = 0; i < count; i++)
        {
            int to = i + 1 < count ? rangesList[i + 1].Seats.From - 1 : SeatsRange.MaxValue;
            RangedDistribution distribution = rangesList[i].WithSeatsTo(to);
            this.ranges.Add(distribution);
        }
    }

    public IReadOnlyList<RangedDistribution> Ranges => ranges.AsReadOnly();
}
