using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Tickets;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core
{
    /// <summary>
    /// One poker windfall (jackpot Sit'n'Go) setting as the settings screen edits it: each section
    /// view model loads its fields in SetSettings and writes them back in Save. Id is null for a
    /// setting not saved yet.
    /// </summary>
    internal class PokerWindfallSetting
    {
        public BLBaseGUID Id { get; set; }

        public string Name { get; set; }

        // Game
        public string GameName { get; set; }

        public int Seats { get; set; }

        public BLBaseGUID BlindPosition { get; set; }

        public TimeSpan LevelLength { get; set; }

        public TimeSpan SeatingPeriod { get; set; }

        public BLBaseGUID LevelsStructureId { get; set; }

        public BLBaseGUID PointsStructureId { get; set; }

        public BLBaseGUID ScoringType { get; set; }

        public BLBaseGUID RoyaltyType { get; set; }

        public BLBaseGUID FantasyType { get; set; }

        // Game speed (poker: ActionTimeout; Chinese poker: the street and fantasy timeouts)
        public TimeSpan ActionTimeout { get; set; }

        public TimeSpan FirstStreetTimeout { get; set; }

        public TimeSpan NextStreetTimeout { get; set; }

        public TimeSpan FantasyTimeout { get; set; }

        public TimeSpan InitialTimeBank { get; set; }

        public TimeSpan AdditionalTimeBank { get; set; }

        public bool Flipout { get; set; }

        public bool AllInOrFold { get; set; }

        /// <summary>
        /// Null when the bomb pot option is off.
        /// </summary>
        public BombPotSettings BombPotSettings { get; set; }

        // Buy-in
        public BLBaseGUID WalletId { get; set; }

        public PocketType? PocketType { get; set; }

        public decimal BuyIn { get; set; }

        public decimal Fee { get; set; }

        public decimal JackpotFee { get; set; }

        public decimal BountyJackpotFee { get; set; }

        public decimal ChipsPerPlayer { get; set; }

        public int MaxEntriesPerPlayer { get; set; }

        public bool AllowCash { get; set; }

        public bool AllowTournamentMoney { get; set; }

        public bool AllowCompPoints { get; set; }

        public bool AllowTournamentTickets { get; set; }

        public TicketsSettings TicketsSettings { get; set; }

        // Prize
        public BLBaseGUID PayoutTableId { get; set; }

        public BLBaseGUID WindfallJackpotId { get; set; }

        public decimal WindfallJackpotAmount { get; set; }

        /// <summary>
        /// The tournament jackpot; null when the jackpot option is off.
        /// </summary>
        public BLBaseGUID JackpotId { get; set; }

        /// <summary>
        /// Null when the bounty jackpot option is off.
        /// </summary>
        public BLBaseGUID BountyJackpotId { get; set; }

        /// <summary>
        /// Never null: the deal-making option writes into it whether it is checked or not.
        /// </summary>
        public BLDealMakingSettings DealMakingSettings { get; set; } = new BLDealMakingSettings();

        /// <summary>
        /// Null when the recent winners option is off.
        /// </summary>
        public int? ShowRecentWinnersMinMultiplier { get; set; }

        // Accessibility
        public BLBaseGUID ChatAccessibility { get; set; }

        public BLBaseGUID AccessRule { get; set; }

        public BLBaseGUID ReconnectionAccessRule { get; set; }

        public bool HideTournamentChecked { get; set; }
    }
}
