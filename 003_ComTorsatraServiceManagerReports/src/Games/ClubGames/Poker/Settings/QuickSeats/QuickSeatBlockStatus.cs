namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats {
  /// <summary>
  /// Whether a quick-seat block is shown to the players.
  /// </summary>
  public enum QuickSeatBlockStatus {
    Active,
    Inactive
  }
}
