using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// What the satellite series form works on: the series (a new one, or the stored one loaded,
    /// also as a copy), the payout tables its settings may use, the server's captions, and the
    /// calls that load and save the series. The presenter hangs its callbacks on it.
    /// </summary>
    internal class SatelliteSeriesBean
    {
        private const string FANTASY_TYPES_DICTIONARY = "DYID_OFC_FANTASY_TYPE";

        private const string SETTING_STATUSES_DICTIONARY = "DYID_TOURNAMENT_SETTING_STATUS";

        private const string PAYOUT_STRUCTURE_TYPES_DICTIONARY = "DYID_PAYOUT_STRUCTURE_TYPE";

        private readonly IServer server;
        private readonly BLBaseGUID seriesId;
        private readonly SatelliteSeriesRepository repository;

        public SatelliteSeriesBean(IServer server, OperationType operationType, BLBaseGUID seriesId, PayoutTablesViewModel payoutTablesViewModel)
        {
            this.server = server;
            this.seriesId = seriesId;
            repository = new SatelliteSeriesRepository(server);
            OperationType = operationType;
            PayoutTablesViewModel = payoutTablesViewModel;
            var context = new SessionContext(server);
            var sessionData = context.SessionData;
            Constants = context.Constants;
            FormatProvider = context.ServerFormatProvider;
            var features = new FeaturesService(server);
            AvailableFeatures = new[] { FeatureKeys.POKER_LIVE_TOURNAMENTS, FeatureKeys.SATELLITES }.Where(features.HasFeature).ToList();
            Games = sessionData.GamesConfig.GamesDictionary.ToDictionary(pair => pair.Key, pair => pair.Value.Caption);
            var dictionaries = context.Dictionaries;
            FantasyGameSuffixesDictionary = dictionaries.GetDictionary(FANTASY_TYPES_DICTIONARY);
            KnockoutTypesDictionary = new Dictionary<BLBaseGUID, string>
            {
                [Constants.KnockoutType.Single] = "Knockout",
                [Constants.KnockoutType.Multiple] = "Progressive knockout"
            };
            TourneyTypesDictionary = new Dictionary<TourneyTypes, string>
            {
                [TourneyTypes.Regular] = "Tournament",
                [TourneyTypes.SitAndGo] = "Sit'n'Go",
                [TourneyTypes.Live] = "Live tournament",
                [TourneyTypes.Windfall] = "Windfall"
            };
            var statuses = dictionaries.GetDictionary(SETTING_STATUSES_DICTIONARY);
            TournamentSettingStatusesDictionary = statuses
                .Select(pair => new { Status = SatelliteSeriesTransportConverter.GetStatus(pair.Key, Constants.TourneySettingsStatuses), Caption = pair.Value })
                .Where(item => item.Status != null)
                .ToDictionary(item => item.Status.Value, item => item.Caption);
            PayoutStructureTypesDictionary = new PayoutStructureTypeEnumConverter(Constants.PayoutStructureTypes)
                .ConvertDictionary(dictionaries.GetDictionary(PAYOUT_STRUCTURE_TYPES_DICTIONARY));
            if (operationType == OperationType.Create)
            {
                var wallets = sessionData.GetWalletTypes(WalletAttributes.Games);
                TournamentSeries = new BLPokerTournamentSeries(sessionData.Options?.DefaultWalletId ?? wallets.Keys.FirstOrDefault(), PocketType.Cash)
                {
                    EnableSeries = true
                };
            }

            LoadPayoutTable = LoadFixedPayoutTable;
            WalletChanged = pocketWallet => TournamentSeries.SetWallet(pocketWallet);
            Save = async () => await SaveSeries();
        }

        public OperationType OperationType { get; }

        public BLConstants Constants { get; }

        public IFormatProvider FormatProvider { get; }

        public IReadOnlyCollection<FeatureKeys> AvailableFeatures { get; }

        public PayoutTablesViewModel PayoutTablesViewModel { get; }

        /// <summary>
        /// The series; for an edit or a copy only once it is loaded.
        /// </summary>
        public BLPokerTournamentSeries TournamentSeries { get; private set; }

        /// <summary>
        /// The captions of the games by name.
        /// </summary>
        public IReadOnlyDictionary<string, string> Games { get; }

        public IDictionary<BLBaseGUID, string> FantasyGameSuffixesDictionary { get; }

        public IReadOnlyDictionary<BLBaseGUID, string> KnockoutTypesDictionary { get; }

        public IReadOnlyDictionary<TourneyTypes, string> TourneyTypesDictionary { get; }

        public IReadOnlyDictionary<TourneySettingStatus, string> TournamentSettingStatusesDictionary { get; }

        public IReadOnlyDictionary<PayoutStructureType, string> PayoutStructureTypesDictionary { get; }

        /// <summary>
        /// Called once the series is loaded.
        /// </summary>
        public Action OnLoad { get; set; }

        /// <summary>
        /// Called after a save with whether the server took the series.
        /// </summary>
        public Action<bool> OnSave { get; set; }

        /// <summary>
        /// Called with a setting made for the series.
        /// </summary>
        public Action<BLBaseTournamentSetting> OnAddTournamentSetting { get; set; }

        /// <summary>
        /// Called with a setting of the series and the edited one that takes its place.
        /// </summary>
        public Action<BLBaseTournamentSetting, BLBaseTournamentSetting> OnEditTournamentSetting { get; set; }

        public Action CreateSitNGoSetting { get; set; }

        public Action CreateRegularTournamentSetting { get; set; }

        public Action CreateLiveTournamentSetting { get; set; }

        public Action<BLBaseTournamentSetting> EditTournamentSetting { get; set; }

        /// <summary>
        /// Loads a fixed payout table into the series.
        /// </summary>
        public Func<BLBaseGUID, Task> LoadPayoutTable { get; set; }

        public Action Save { get; set; }

        public Action<PocketWallet> WalletChanged { get; set; }

        /// <summary>
        /// Whether the series' settings can move to the pocket of the wallet: each setting must
        /// still be editable, and live tournaments are played for cash only.
        /// </summary>
        public bool IsWalletAvailable(PocketWallet pocketWallet)
        {
            var settings = TournamentSeries.Links.Select(link => link.CurrentTournamentSetting).ToList();
            return settings.All(TournamentSatelliteSeriesPresenter.IsTournamentEditable)
                && (pocketWallet.Pocket == PocketType.Cash || settings.All(setting => setting.TourneyType != TourneyTypes.Live));
        }

        /// <summary>
        /// Loads the payout tables offered, then the stored series (a copy of it for a clone: no ids,
        /// no statuses) with the fixed payout tables of its settings, and calls OnLoad. A failure is
        /// shown, and OnLoad is not called.
        /// </summary>
        public async Task Load()
        {
            try
            {
                var payoutTables = await new TournamentPayoutTableItemsService(server).LoadTournamentSatelliteSeriesPayoutTableItems();
                PayoutTablesViewModel.SetCreatablePayoutTableType(CreatablePayoutTableType.Satellite);
                PayoutTablesViewModel.SetPayoutStructureTypes(PayoutStructureTypesDictionary);
                PayoutTablesViewModel.SetData(payoutTables ?? new Tournaments.Common.Tournament.BLPayoutStructureItem[0]);
                if (OperationType != OperationType.Create)
                {
                    var stored = await repository.Get(seriesId);
                    if (!stored.IsLoaded)
                    {
                        throw new TorsatraException($"The satellite series {seriesId} is not found");
                    }

                    var series = SatelliteSeriesTransportConverter.Create(stored.Value, server);
                    if (OperationType == OperationType.Clone)
                    {
                        MakeCopy(series);
                    }

                    foreach (var setting in series.Links.Select(link => link.CurrentTournamentSetting)
                                 .Where(setting => setting.PayoutTableType == PayoutStructureType.TicketsByPrizePool))
                    {
                        await LoadFixedPayoutTable(series, setting.PayoutTableId);
                    }

                    TournamentSeries = series;
                }

                OnLoad?.Invoke();
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        private static void MakeCopy(BLPokerTournamentSeries series)
        {
            series.Guid = null;
            foreach (var setting in series.Links.Select(link => link.CurrentTournamentSetting))
            {
                setting.Guid = null;
                setting.SeriesId = null;
                setting.Status = null;
                ((BLTournamentSetting)setting).Status = null;
            }

            foreach (var link in series.Links)
            {
                link.StoredUpTournamentSetting = null;
            }
        }

        private Task LoadFixedPayoutTable(BLBaseGUID payoutTableId)
        {
            return LoadFixedPayoutTable(TournamentSeries, payoutTableId);
        }

        private async Task LoadFixedPayoutTable(BLPokerTournamentSeries series, BLBaseGUID payoutTableId)
        {
            var result = await new PokerPayoutTableRepository(server).GetPayoutTableById(payoutTableId);
            if (result.IsLoaded && result.Value is BLFixedPayoutTable fixedPayoutTable)
            {
                series.AddFixedPayoutTable(fixedPayoutTable);
            }
        }

        /// <summary>
        /// Stores the series with its settings, takes the ids the server gave them, and calls OnSave
        /// with whether the server took it.
        /// </summary>
        public async Task<bool> SaveSeries()
        {
            var saved = false;
            try
            {
                var stored = await repository.Save(SatelliteSeriesTransportConverter.CreateTransport(TournamentSeries));
                if (stored != null)
                {
                    SatelliteSeriesTransportConverter.SetStoredIds(TournamentSeries, stored);
                    saved = true;
                }
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }

            OnSave?.Invoke(saved);
            return saved;
        }
    }
}
