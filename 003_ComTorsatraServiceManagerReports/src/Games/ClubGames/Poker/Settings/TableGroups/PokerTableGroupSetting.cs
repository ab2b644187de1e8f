using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game.TeenPattiSettingMaximum;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// The settings of a poker table group (or boost pool) as the editor edits them: names per
    /// language, game, seats, stakes and buy-in, timeouts, the tables kept open, access rules, tags
    /// and attributes, and the options of Poker or Chinese poker games.
    /// </summary>
    internal class PokerTableGroupSetting
    {
        private IReadOnlyList<string> tags = new List<string>();
        private IReadOnlyList<PokerTableAttribute> pokerTableAttributes = new List<PokerTableAttribute>();

        public PokerTableGroupSetting(IDictionary<LanguageCode, string> names)
        {
            Names = names;
        }

        /// <summary>
        /// The names by language.
        /// </summary>
        public IDictionary<LanguageCode, string> Names { get; }

        public BLBaseGUID Id { get; set; }

        public BLBaseGUID SharedType { get; set; }

        public BLBaseGUID RakeStructureId { get; set; }

        /// <summary>
        /// The name in the server's default language.
        /// </summary>
        public string Name { get; set; }

        public BLBaseGUID AccessRuleId { get; set; }

        /// <summary>
        /// The tables are hidden from players who don't pass the access rule.
        /// </summary>
        public bool HideTable { get; set; }

        public BLBaseGUID ReconnectionAccessRuleId { get; set; }

        public string GameName { get; set; }

        public int Seats { get; set; }

        public TimeSpan InitialTimeBank { get; set; }

        public TimeSpan AdditionalTimeBank { get; set; }

        public BLDecimalRange BuyIn { get; set; }

        public decimal Cap { get; set; }

        public int MinOpenTables { get; set; }

        public int MaxOpenTables { get; set; }

        public int MinAvailableTables { get; set; }

        public string Password { get; set; }

        public BLBaseGUID ChatAccessibility { get; set; }

        public bool Active { get; set; }

        public int MaxEntries { get; set; }

        public IReadOnlyList<string> Tags => tags;

        public IReadOnlyList<PokerTableAttribute> PokerTableAttributes => pokerTableAttributes;

        public BombPotSettings BombPotSettings { get; set; }

        public decimal PointScore { get; set; }

        public BLBaseGUID ScoringType { get; set; }

        public BLBaseGUID RoyaltyType { get; set; }

        public BLBaseGUID FantasyType { get; set; }

        public TimeSpan FantasyTimeout { get; set; }

        public TimeSpan FirstStreetTimeout { get; set; }

        public TimeSpan NextStreetTimeout { get; set; }

        public int TimeToLayoutCards { get; set; }

        public string JackpotName { get; set; }

        public int MaxEntryPerPlayer { get; set; }

        public TimeSpan ActionTimeout { get; set; }

        public bool AnteForAllMixedGames { get; set; }

        public BLBaseGUID JackpotId { get; set; }

        public BLBaseGUID BlindPosition { get; set; }

        public decimal AllInCashoutFee { get; set; }

        public TeenPattiGameParams TeenPattiGameParams { get; set; }

        public decimal Ante { get; set; }

        /// <summary>
        /// The small and big blinds; null for games without stakes.
        /// </summary>
        public BLDecimalRange Stake { get; set; }

        public void SetTags(IEnumerable<string> tags)
        {
            this.tags = tags.ToList();
        }

        public void SetPokerTableAttributes(IEnumerable<PokerTableAttribute> attributes)
        {
            pokerTableAttributes = attributes.ToList();
        }
    }
}
