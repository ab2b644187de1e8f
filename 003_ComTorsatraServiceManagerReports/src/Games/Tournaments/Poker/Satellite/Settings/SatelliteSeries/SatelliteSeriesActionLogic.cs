using System;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// Opens the satellite series form to create a series, or to edit or copy a stored one: builds
    /// the bean, the form and its presenter, then loads the series. The series' tournaments are
    /// made and edited in the tournament setting editors, whose save hands the setting to the series.
    /// </summary>
    internal class SatelliteSeriesActionLogic
    {
        private readonly IServer server;

        public SatelliteSeriesActionLogic(IServer server)
        {
            this.server = server;
        }

        public void Create()
        {
            Show(OperationType.Create, null);
        }

        public void Edit(BLBaseGUID seriesId)
        {
            Show(OperationType.Edit, seriesId);
        }

        public void Clone(BLBaseGUID seriesId)
        {
            Show(OperationType.Clone, seriesId);
        }

        /// <summary>
        /// The form's bean, not loaded yet, with the tournament editors hung on it.
        /// </summary>
        public SatelliteSeriesBean CreateBean(OperationType operationType, BLBaseGUID seriesId, IMessenger messenger)
        {
            var payoutTablesViewModel = new PayoutTablesViewModel(messenger, new PokerPayoutTableNavigationService(server));
            var bean = new SatelliteSeriesBean(server, operationType, seriesId, payoutTablesViewModel);
            bean.CreateSitNGoSetting = () => OpenTournamentSetting(bean, TourneyTypes.SitAndGo, null);
            bean.CreateRegularTournamentSetting = () => OpenTournamentSetting(bean, TourneyTypes.Regular, null);
            // The live tournament editor stores its setting by itself; it does not join the series.
            bean.CreateLiveTournamentSetting = () => new LiveTournamentSettingActionLogic(server).Create();
            bean.EditTournamentSetting = setting => OpenTournamentSetting(bean, setting.TourneyType, setting);
            return bean;
        }

        /// <summary>
        /// The wallet pockets a series can be in: the games' wallets, with tournament money when
        /// the server runs satellites.
        /// </summary>
        public PocketWalletCategories CreatePocketWalletCategories()
        {
            var context = new SessionContext(server);
            var wallets = context.SessionData.GetWalletTypes(WalletAttributes.Games);
            return PocketWalletCategories.Create(wallets.Values, context.ServerFormatProvider, new FeaturesService(server).HasFeature(FeatureKeys.SATELLITES));
        }

        /// <summary>
        /// Async void: a failure is shown here, as nothing awaits it.
        /// </summary>
        private async void Show(OperationType operationType, BLBaseGUID seriesId)
        {
            try
            {
                var messenger = new Messenger();
                var bean = CreateBean(operationType, seriesId, messenger);
                var presenter = new TournamentSatelliteSeriesPresenter(messenger, new TournamentSatelliteSeriesForm(), CreatePocketWalletCategories(), bean);
                presenter.Load();
                presenter.Show();
                await bean.Load();
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        /// <summary>
        /// Opens a new setting, or a setting of the series, in its editor; the editor's save puts it
        /// into the series instead of storing it. A stored setting is loaded from the server; one
        /// not stored yet is edited in place.
        /// </summary>
        private async void OpenTournamentSetting(SatelliteSeriesBean bean, TourneyTypes tourneyType, BLBaseTournamentSetting initialSetting)
        {
            try
            {
                if (tourneyType == TourneyTypes.Live)
                {
                    if (initialSetting?.Guid != null)
                    {
                        new LiveTournamentSettingActionLogic(server).Open(initialSetting.Guid, TournamentSatelliteSeriesPresenter.IsTournamentEditable(initialSetting));
                    }

                    return;
                }

                var operationType = initialSetting == null
                    ? OperationType.Create
                    : TournamentSatelliteSeriesPresenter.IsTournamentEditable(initialSetting) ? OperationType.Edit : OperationType.View;
                var viewModel = await new TournamentSettingActionLogic(server, tourneyType).CreateViewModel(operationType, null, initialSetting?.Guid);
                var stored = initialSetting?.Guid != null;
                if (initialSetting != null && !stored)
                {
                    viewModel.SetTournamentSetting(initialSetting);
                    viewModel.Init(initialSetting);
                }

                viewModel.SetSaver(edited =>
                {
                    if (initialSetting == null)
                    {
                        bean.OnAddTournamentSetting?.Invoke(edited);
                    }
                    else
                    {
                        bean.OnEditTournamentSetting?.Invoke(initialSetting, stored ? edited : initialSetting);
                    }

                    return Task.FromResult(true);
                });
                System.Windows.Window window = tourneyType == TourneyTypes.SitAndGo
                    ? (System.Windows.Window)new SitNGoSettingWindow(viewModel)
                    : new TournamentSettingWindow(viewModel);
                window.Show();
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }
    }
}
