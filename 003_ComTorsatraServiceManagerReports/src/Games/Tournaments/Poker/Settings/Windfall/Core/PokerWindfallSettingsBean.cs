/*
 * A plain property bag holding lookup tables, feature switches and chosen defaults for the poker
 * windfall tournament settings. Every member is an auto-property with a public getter and setter,
 * and none has an initializer or validation. Reference-typed members therefore stay null and bool
 * members stay false until a caller assigns them. The type does nothing to keep members consistent
 * with each other, such as the selected wallet and the Wallets table; that is left to whoever
 * fills it.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using System;
using System.Collections.Generic;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core
{
    class PokerWindfallSettingsBean
    {
        public IDictionary<string, BLBaseGame> Games { get; set; }
        public GUIDDictionary TournamentStatuses { get; set; }
        /// <summary>
        /// The type is a read-only dictionary interface, so readers cannot change its entries
        /// through this property. The setter can still replace the whole dictionary.
        /// </summary>
        public IReadOnlyDictionary<PayoutStructureType, string> PayoutStructureTypesDictionary { get; set; }
        /// <summary>
        /// None of the feature flags has an initializer, so each one reads as off (false) unless it
        /// is set explicitly.
        /// </summary>
        public bool AccessRulesFeatureEnabled { get; set; }
        public bool TournamentMoneyFeatureEnabled { get; set; }
        public bool CompPointsFeatureEnabled { get; set; }
        public bool DealMakingFeatureEnabled { get; set; }
        public bool TicketsFeatureEnabled { get; set; }
        public bool TagsFeatureEnabled { get; set; }
        public bool BountyJackpotFeatureEnabled { get; set; }
        public ICollection<TournamentType> AvailableTournamentTypes { get; set; }
        public ChinesePokerGameParametersBean ChinesePokerGameParametersBean { get; set; }
        public IReadOnlyDictionary<BLBaseGUID, BLWalletType> Wallets { get; set; }
        public PocketWalletCategories PocketWalletCategories { get; set; }
        public IDictionary<BLBaseGUID, string> ChatAccessibility { get; set; }
        public ICollection<string> BlindPositionGameNames { get; set; }
        public IDictionary<BLBaseGUID, string> BlindPositionNames { get; set; }
        public BLBlindPosition BlindPositionTypes { get; set; }
        public BLWalletPocket WalletPockets { get; set; }
        public IReadOnlyList<Language> Languages { get; set; }
        public LanguageCode DefaultLanguageCode { get; set; }
        public BLBaseGUID SelectedWalletId { get; set; }
        /// <summary>
        /// This is nullable, so null is a valid value meaning no pocket type has been chosen.
        /// </summary>
        public PocketType? SelectedPocketType { get; set; }
        public IFormatProvider FormatProvider { get; set; }
        public bool EditJackpotEnabled { get; set; }
        public BLClubGameTypes ClubGameTypes { get; set; }
        public string CompPointsShortName { get; set; }
        public BLPokerGameTypes PokerGameTypes { get; set; }
        public WebDocPageUrl WebDocPageUrl { get; set; }
    }
}
