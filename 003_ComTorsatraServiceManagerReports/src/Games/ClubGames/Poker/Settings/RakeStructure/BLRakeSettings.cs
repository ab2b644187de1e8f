/*
 * Immutable rake settings for one range. The constructor rejects a null range and throws
 * ArgumentException when rake, per-pot or max rake is zero; negative values are accepted.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure {
  internal class BLRakeSettings {
    public const int MIN_PLAYERS = 2;
    public const int MAX_PLAYERS = 10;

    /// <summary>
    /// Checks run in parameter order, so when several values are bad, only the first one's
    /// exception is thrown.
    /// </summary>
    public BLRakeSettings (BLIntRangeFilter range, decimal rake, decimal perPot, decimal maxRake) {
      Range = range ?? throw new System.ArgumentNullException (nameof(range));
      
      if (!(rake != 0)) throw new System.ArgumentException (nameof(rake));
      Rake = rake;
      
      if (!(perPot != 0)) throw new System.ArgumentException (nameof(perPot));
      PerPot = perPot;
      
      if (!(maxRake != 0)) throw new System.ArgumentException (nameof(maxRake));
      MaxRake = maxRake;
    }

    public BLIntRangeFilter Range { get; }

    public decimal Rake { get; }

    public decimal PerPot { get; }

    public decimal MaxRake { get; }
  }
}
