/*
 * Sets display formatting for the report's list-valued columns. Games are joined and cut to five,
 * with a full-list description when the list is longer. Currencies are comma-joined. Attributes
 * are shown as a multi-line memo with Include and Exclude lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Com.Torsatra.ServiceManager.Reports.Base.Property;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report {
  internal class QuickSeatBlockReportPropertiesDescriptor : ReportObjectPropertiesDescriptor<QuickSeatBlockReport> {
    private const int MAX_NUMBER_ELEMENTS_TO_DISPLAY = 5;

    public override void Configure () {
      WithProperty (quickSeatBlockReport => quickSeatBlockReport.Games)
        .HasValueFormatter (FormatGames)
        .HasValueDescriptionFormatter (FormatGamesDescription);

      WithProperty (quickSeatBlockReport => quickSeatBlockReport.Currencies)
        .HasValueFormatter (FormatCurrencies);

      WithProperty (quickSeatBlockReport => quickSeatBlockReport.Attributes)
        .HasValueFormatter (FormatAttributes)
        .AsMemo ();
    }

    /// <summary>
    /// Example: seven games show as the first five joined by commas, followed by "and 2 more"; five
    /// or fewer games show in full.
    /// </summary>
    private static string FormatGames (IReadOnlyList<string> games) {
      if (games.Count > MAX_NUMBER_ELEMENTS_TO_DISPLAY) {
        var moreElementsCount = games.Count - MAX_NUMBER_ELEMENTS_TO_DISPLAY;
        
        return $"{string.Join (", ", games.Take (MAX_NUMBER_ELEMENTS_TO_DISPLAY))} and {moreElementsCount} more";
      }

      return string.Join (", ", games);
    }

    /// <summary>
    /// Returns null for five or fewer games, since the cell text already lists them all; longer
    /// lists get the full joined list.
    /// </summary>
    private static string FormatGamesDescription (IReadOnlyList<string> games) {
      if (games.Count <= MAX_NUMBER_ELEMENTS_TO_DISPLAY) {
        return null;
      }

      return string.Join (", ", games);
    }

    private static string FormatCurrencies (IReadOnlyList<string> wallets) {
      return string.Join (", ", wallets);
    }

    /// <summary>
    /// Each line is added only when its list is non-null and non-empty, so a row with only excluded
    /// attributes shows just the Exclude line.
    /// </summary>
    private static string FormatAttributes (QuickSeatAttributes quickSeatAttributes) {
      var lines = new List<string> ();

      var includeAttributes = quickSeatAttributes.IncludeAttributes;
      if (includeAttributes != null && includeAttributes.Any ()) {
        var line = $"Include: {StringUtils.GetCommaSeparatedString (includeAttributes.ToList ())}";
        lines.Add (line);
      }

      var excludeAttributes = quickSeatAttributes.ExcludeAttributes;
      if (excludeAttributes != null && excludeAttributes.Any ()) {
        var line = $"Exclude: {StringUtils.GetCommaSeparatedString (excludeAttributes.ToList ())}";
        lines.Add (line);
      }

      return StringUtils.GetMultiLineString (lines);
    }
  }
}
