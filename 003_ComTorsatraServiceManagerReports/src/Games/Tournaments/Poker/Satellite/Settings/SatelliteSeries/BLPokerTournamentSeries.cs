using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// A poker satellite series: tournament settings of one wallet pocket, each linked to the dearer
    /// setting its winners get tickets up to and the cheaper one they get tickets down to. The fixed
    /// (tickets by prize pool) payout tables its settings use are kept to tell which links a setting
    /// can pay.
    /// </summary>
    internal class BLPokerTournamentSeries
    {
        private readonly List<BLTournamentSeriesLink> links = new List<BLTournamentSeriesLink>();
        private readonly List<BLTournamentSeriesLink> deletedLinks = new List<BLTournamentSeriesLink>();
        private readonly Dictionary<BLBaseGUID, BLFixedPayoutTable> fixedPayoutTables = new Dictionary<BLBaseGUID, BLFixedPayoutTable>();
        private BLBaseGUID walletId;
        private PocketType? pocketType;

        public BLPokerTournamentSeries(BLBaseGUID walletId, PocketType? pocketType)
        {
            this.walletId = walletId;
            this.pocketType = pocketType;
        }

        /// <summary>
        /// The id of a stored series; null for a new one.
        /// </summary>
        public BLBaseGUID Guid { get; set; }

        public string Name { get; set; } = string.Empty;

        public bool EnableSeries { get; set; }

        /// <summary>
        /// The links in the order they were added.
        /// </summary>
        public IReadOnlyList<BLTournamentSeriesLink> Links => links;

        /// <summary>
        /// The links of stored settings deleted from the series; the save deletes their settings.
        /// </summary>
        public IReadOnlyList<BLTournamentSeriesLink> DeletedLinks => deletedLinks;

        public BLBaseGUID GetWalletId()
        {
            return walletId;
        }

        public PocketType? GetPocketType()
        {
            return pocketType;
        }

        /// <summary>
        /// Moves the series and every setting of it to the pocket of the wallet.
        /// </summary>
        public void SetWallet(PocketWallet pocketWallet)
        {
            walletId = pocketWallet.Wallet;
            pocketType = pocketWallet.Pocket;
            foreach (var link in links)
            {
                link.CurrentTournamentSetting.WalletId = walletId;
                link.CurrentTournamentSetting.PocketType = pocketType;
            }
        }

        /// <summary>
        /// A setting joins the series in its wallet pocket.
        /// </summary>
        public void AddTournamentLink(BLTournamentSeriesLink link)
        {
            link.CurrentTournamentSetting.WalletId = walletId;
            link.CurrentTournamentSetting.PocketType = pocketType;
            links.Add(link);
        }

        /// <summary>
        /// The link leaves the series, and the links that paid tickets to its setting lose that
        /// link. A stored setting is kept among the deleted ones.
        /// </summary>
        public void DeleteTournamentLink(BLTournamentSeriesLink link)
        {
            if (!links.Remove(link))
            {
                throw new TorsatraException("The series has no tournament: " + link.CurrentTournamentSetting.Name);
            }

            var setting = link.CurrentTournamentSetting;
            foreach (var other in links)
            {
                if (other.UpTournamentSetting == setting)
                {
                    other.UpTournamentSetting = null;
                }

                if (other.DownTournamentSetting == setting)
                {
                    other.DownTournamentSetting = null;
                }
            }

            if (setting.Guid != null)
            {
                deletedLinks.Add(link);
            }
        }

        /// <summary>
        /// An edited setting takes the place of the one it was edited from, in its own link and in
        /// the links that pay tickets to it.
        /// </summary>
        public void ReplaceTournamentSetting(BLBaseTournamentSetting initialTournamentSetting, BLBaseTournamentSetting tournamentSetting)
        {
            foreach (var link in links)
            {
                if (link.CurrentTournamentSetting == initialTournamentSetting)
                {
                    link.CurrentTournamentSetting = tournamentSetting;
                }

                if (link.UpTournamentSetting == initialTournamentSetting)
                {
                    link.UpTournamentSetting = tournamentSetting;
                }

                if (link.DownTournamentSetting == initialTournamentSetting)
                {
                    link.DownTournamentSetting = tournamentSetting;
                }
            }
        }

        /// <summary>
        /// The link's winners get tickets up to the setting (null for none), which must be another
        /// setting of the series.
        /// </summary>
        public void SetTicketUpTournamentSetting(BLTournamentSeriesLink link, BLBaseTournamentSetting tournamentSetting)
        {
            CheckLinkable(link, tournamentSetting);
            link.UpTournamentSetting = tournamentSetting;
        }

        public static void SetDownTournamentSetting(BLTournamentSeriesLink link, BLBaseTournamentSetting tournamentSetting)
        {
            if (tournamentSetting != null && tournamentSetting == link.CurrentTournamentSetting)
            {
                throw new TorsatraException("A tournament can't give tickets down to itself: " + tournamentSetting.Name);
            }

            link.DownTournamentSetting = tournamentSetting;
        }

        private void CheckLinkable(BLTournamentSeriesLink link, BLBaseTournamentSetting tournamentSetting)
        {
            if (tournamentSetting == null)
            {
                return;
            }

            if (tournamentSetting == link.CurrentTournamentSetting || links.All(other => other.CurrentTournamentSetting != tournamentSetting))
            {
                throw new TorsatraException("Tickets can go only to another tournament of the series: " + tournamentSetting.Name);
            }
        }

        /// <summary>
        /// The settings a setting may give tickets up to: the other settings given that cost more.
        /// </summary>
        public static IReadOnlyList<BLBaseTournamentSetting> GetTicketUpTournamentSettings(IEnumerable<BLBaseTournamentSetting> settings, BLBaseTournamentSetting setting)
        {
            return settings.Where(other => other != setting && other.TotalCost > setting.TotalCost).ToList();
        }

        /// <summary>
        /// The settings a setting may give tickets down to: the other settings given that cost less.
        /// </summary>
        public static IReadOnlyList<BLBaseTournamentSetting> GetTicketDownTournamentSettings(IEnumerable<BLBaseTournamentSetting> settings, BLBaseTournamentSetting setting)
        {
            return settings.Where(other => other != setting && other.TotalCost < setting.TotalCost).ToList();
        }

        public void AddFixedPayoutTable(BLFixedPayoutTable payoutTable)
        {
            fixedPayoutTables[payoutTable.Id] = payoutTable;
        }

        public bool ContainsFixedPayoutTable(BLBaseGUID payoutTableId)
        {
            return payoutTableId != null && fixedPayoutTables.ContainsKey(payoutTableId);
        }

        /// <summary>
        /// The fixed payout table of the link's setting; it must have been loaded.
        /// </summary>
        public BLFixedPayoutTable GetFixedPayoutTable(BLTournamentSeriesLink link)
        {
            var payoutTableId = link.CurrentTournamentSetting.PayoutTableId;
            if (!ContainsFixedPayoutTable(payoutTableId))
            {
                throw new TorsatraException("Payout table is not loaded: " + payoutTableId?.Value);
            }

            return fixedPayoutTables[payoutTableId];
        }

        /// <summary>
        /// The mistakes that keep the series from being saved, one text each: a name, each setting's
        /// own mistakes, settings in the series' wallet pocket, and ticket links to other settings of
        /// the series, up to dearer and down to cheaper ones.
        /// </summary>
        public ICollection<string> Verify()
        {
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(Name))
            {
                errors.Add("Series name must be set");
            }

            var settings = links.Select(link => link.CurrentTournamentSetting).ToList();
            foreach (var link in links)
            {
                var setting = link.CurrentTournamentSetting;
                errors.AddRange(setting.Verify().Select(error => setting.Name + ": " + error));
                if (!Equals(setting.WalletId, walletId) || setting.PocketType != pocketType)
                {
                    errors.Add(setting.Name + ": the tournament is not in the wallet of the series");
                }

                var up = link.UpTournamentSetting;
                if (up != null && (!settings.Contains(up) || up.TotalCost <= setting.TotalCost))
                {
                    errors.Add(setting.Name + ": tickets up must go to a dearer tournament of the series");
                }

                var down = link.DownTournamentSetting;
                if (down != null && (!settings.Contains(down) || down.TotalCost >= setting.TotalCost))
                {
                    errors.Add(setting.Name + ": tickets down must go to a cheaper tournament of the series");
                }
            }

            return errors;
        }
    }
}
