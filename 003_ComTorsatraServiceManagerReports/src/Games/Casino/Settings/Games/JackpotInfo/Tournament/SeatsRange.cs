/*
 * An inclusive range of table seat counts, kept within 2 to 9 with From no greater than To. Both
 * the constructor and WithTo enforce this.
 */
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;

public class SeatsRange
{
    public const int MinValue = 2;
    public const int MaxValue = 9;

    public SeatsRange(int from, int to)
    {
        if (from is < MinValue or > MaxValue)
        {
            throw new ArgumentOutOfRangeException(nameof(from), $"value must be between {MinValue} and {MaxValue}");
        }
        
        if (to is < MinValue or > MaxValue)
        {
            throw new ArgumentOutOfRangeException(nameof(to), $"value must be between {MinValue} and {MaxValue}");
        }
        // Equal bounds are allowed, which gives a single seat count such as [3,3].
        if (from > to)
        {
            throw new ArgumentOutOfRangeException(nameof(to), "'to' must be greater than or equal to 'from'");
        }

        From = from;
        To = to;
    }

    public int From { get; }
    public int To { get; }

    /// <summary>
    /// Builds a new range and so runs all the checks again. A To below From throws instead of being
    /// clamped.
    /// </summary>
    public SeatsRange WithTo(int to)
    {
        return new SeatsRange(From, to);
    }
}
