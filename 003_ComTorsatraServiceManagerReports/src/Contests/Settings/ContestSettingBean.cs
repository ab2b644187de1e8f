using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// What the contest setting editor shares with the code that opens it: the operation, the
    /// setting being edited, the data its editors offer, and the load and save events.
    /// </summary>
    internal class ContestSettingBean
    {
        public OperationType OperationType { get; set; }

        /// <summary>
        /// The type the editor opens with; null lets it choose the first of ContestGroups.
        /// </summary>
        public ContestType? ContestType { get; set; }

        public ContestSetting ContestSetting { get; set; }

        /// <summary>
        /// The contest types offered, by group, with their names.
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyDictionary<ContestType, string>> ContestGroups { get; set; }

        public ContestEditorConfig ContestEditorConfig { get; set; }

        /// <summary>
        /// The names of the setting statuses.
        /// </summary>
        public IReadOnlyDictionary<ContestSettingStatus, string> ContestStatusesDictionary { get; set; }

        /// <summary>
        /// The units of how long finished contests stay shown, with their names.
        /// </summary>
        public IReadOnlyDictionary<ShowInactiveContestsPeriodType, string> ShowContestPeriodTypes { get; set; }

        /// <summary>
        /// The languages a setting's name and description are written in.
        /// </summary>
        public IReadOnlyList<Language> Languages { get; set; }

        /// <summary>
        /// The server's table access rules, for the contests that count chosen tables or players.
        /// </summary>
        public IReadOnlyList<BLAccessRuleItem> TablesAccessRules { get; set; }

        /// <summary>
        /// The ids of the poker game types.
        /// </summary>
        public BLClubGameTypes ClubGameTypes { get; set; }

        /// <summary>
        /// The wallet new money amounts are in.
        /// </summary>
        public BLBaseGUID DefaultWalletId { get; set; }

        /// <summary>
        /// The currency codes of the cash wallets by wallet id, for the payout limit.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> CashTokenWalletCurrencyCodes { get; set; }

        /// <summary>
        /// The wallets by group, for the prizes' currency choice.
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyList<BLWalletType>> CurrencyWallets { get; set; }

        public ServerFormatProvider FormatProvider { get; set; }

        public IWalletFormatProvider WalletFormatProvider { get; set; }

        /// <summary>
        /// The paytable templates of the final prizes by id with their names; filled once
        /// OnPaytableTemplatesLoaded is raised.
        /// </summary>
        /// <summary>
        /// The poker combinations a lottery points table lists, by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> LotteryPokerCombination { get; set; }

        public IReadOnlyDictionary<BLBaseGUID, string> PaytableTemplates { get; set; }

        public WebDocPageUrl WebDocPageUrl { get; set; }

        /// <summary>
        /// What the mission windows of a mission-based contest offer.
        /// </summary>
        public MissionBasedContestBean MissionBasedContestBean { get; set; }

        /// <summary>
        /// Set on save when a cash drop V2 setting's number of drops was changed.
        /// </summary>
        public bool IsPrizeDropNumberChanged { get; set; }

        /// <summary>
        /// Set on save when the schedule's first contest starts in the past, not at the beginning of
        /// its period.
        /// </summary>
        public bool IsStartNotFromPeriodBeginning { get; set; }

        /// <summary>
        /// Raised with true once the setting and the editor's data are loaded, false on failure.
        /// </summary>
        public event Action<bool> OnLoad;

        /// <summary>
        /// Raised with true once the setting is saved, false on failure.
        /// </summary>
        public event Action<bool> OnSave;

        /// <summary>
        /// Raised once the paytable templates are loaded (true) or failed to load (false).
        /// </summary>
        public event Action<bool> OnPaytableTemplatesLoaded;

        /// <summary>
        /// Saves ContestSetting; set by the code that opens the editor.
        /// </summary>
        public Action Save { get; set; }

        public void RaiseOnLoad(bool isLoaded)
        {
            OnLoad?.Invoke(isLoaded);
        }

        public void RaiseOnSave(bool isSaved)
        {
            OnSave?.Invoke(isSaved);
        }

        public void RaiseOnPaytableTemplatesLoaded(bool isLoaded)
        {
            OnPaytableTemplatesLoaded?.Invoke(isLoaded);
        }
    }
}
