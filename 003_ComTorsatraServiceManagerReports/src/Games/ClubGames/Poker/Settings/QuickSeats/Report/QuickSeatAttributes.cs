/*
 * Immutable pair of attribute lists, included and excluded, shown together in one report column.
 * The constructor does no null check, and the report formatter skips any list that is null or
 * empty.
 */
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report {
  public class QuickSeatAttributes {
    public QuickSeatAttributes (IReadOnlyList<string> includeAttributes, IReadOnlyList<string> excludeAttributes) {
      IncludeAttributes = includeAttributes;
      ExcludeAttributes = excludeAttributes;
    }

    public IReadOnlyList<string> IncludeAttributes { get; }
    public IReadOnlyList<string> ExcludeAttributes { get; }
  }
}
