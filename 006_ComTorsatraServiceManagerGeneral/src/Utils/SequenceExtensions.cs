/*
 * Provides an emptiness test for sequences and splits integers into maximal runs where each number
 * is one more than the one before it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Checks and groupings of sequences.
    /// </summary>
    public static class SequenceExtensions
    {
        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            return !items.Any();
        }

        /// <summary>
        /// The runs of consecutive numbers, in order: 1, 2, 3, 5, 7, 8 gives [1, 2, 3], [5], [7, 8].
        /// </summary>
        public static IEnumerable<IEnumerable<int>> GroupConsecutive(this IEnumerable<int> numbers)
        {
            var run = new List<int>();
            foreach (var number in numbers)
            {
                // A number starts a new run whenever it is not exactly the previous number plus
                // one, so a repeat (4, 4) or a drop (5, 3) also splits the input. The input is
                // never sorted here, and an empty input yields no runs.
                if (run.Count > 0 && number != run[run.Count - 1] + 1)
                {
                    yield return run;
                    run = new List<int>();
                }

                run.Add(number);
            }

            if (run.Count > 0)
            {
                yield return run;
            }
        }
    }
}
