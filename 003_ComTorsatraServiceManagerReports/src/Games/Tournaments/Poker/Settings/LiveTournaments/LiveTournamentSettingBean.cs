using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments
{
    /// <summary>
    /// What the live tournament editor works with besides the setting: the operation, the server's
    /// wallets, games, languages and constants, and the callbacks through which its opener rebuilds
    /// the game list and saves. A plain holder: its opener fills it.
    /// </summary>
    internal class LiveTournamentSettingBean
    {
        public OperationType OperationType { get; set; }

        /// <summary>
        /// Everything is read-only in view mode.
        /// </summary>
        public bool IsReadOnly => OperationType == OperationType.View;

        public bool IsSatellite { get; set; }

        /// <summary>
        /// The status name of the edited setting; none for a new one.
        /// </summary>
        public string TournamentSettingStatus { get; set; }

        public WebDocPageUrl WebDocPageUrl { get; set; }

        public IDictionary<string, BLBaseGame> Games { get; set; }

        public BLClubGameTypes ClubGameTypes { get; set; }

        public BLPasswordTypes PasswordTypes { get; set; }

        public BLTournamentBreakType TournamentBreakTypes { get; set; }

        public PocketWalletCategories PocketWalletCategories { get; set; }

        public BLBaseGUID SelectedWalletId { get; set; }

        public PocketType? SelectedPocketType { get; set; }

        public IReadOnlyList<Language> Languages { get; set; }

        public LanguageCode DefaultLanguageCode { get; set; }

        public IEnumerable<string> TimeZoneIds { get; set; }

        public bool TagsFeatureEnabled { get; set; }

        /// <summary>
        /// The schedule the edited setting is saved with: a live tournament starts once.
        /// </summary>
        public BLOnceSchedule OnceSchedule { get; set; }

        /// <summary>
        /// Raised by the editor when the wallet changes, with the game then chosen.
        /// </summary>
        public Action<PocketWallet, string> WalletChanged { get; set; }

        /// <summary>
        /// The opener's answer to WalletChanged: the games of the new wallet.
        /// </summary>
        public event Action<GamesSingleSelector> OnWalletChanged;

        /// <summary>
        /// Raised by the editor when the chosen game changes the tournament type.
        /// </summary>
        public Action<TournamentType> TournamentTypeChanged { get; set; }

        /// <summary>
        /// Stores the edited setting; true when stored. Set by the opener.
        /// </summary>
        public Func<System.Threading.Tasks.Task<bool>> Saver { get; set; }

        /// <summary>
        /// Told whether the setting was stored.
        /// </summary>
        public Action<bool> OnSave { get; set; }

        /// <summary>
        /// Hands the games of the newly chosen wallet to the editor.
        /// </summary>
        public void SetGames(GamesSingleSelector selector)
        {
            OnWalletChanged?.Invoke(selector);
        }

        /// <summary>
        /// Stores the edited setting and tells OnSave how it went.
        /// </summary>
        public async void Save()
        {
            try
            {
                var saved = Saver != null && await Saver();
                OnSave?.Invoke(saved);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
                OnSave?.Invoke(false);
            }
        }
    }
}
