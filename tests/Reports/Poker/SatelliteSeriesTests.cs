/*
 * Exercises satellite series: Sit'n'Go steps joined by ticket up and ticket down links, held in a
 * SatelliteSeriesBean that SatelliteSeriesActionLogic creates for an operation and a series id.
 * LoadBean creates and loads such a bean and checks that OnLoad fired, and SitNGo builds an
 * unsaved setting with a cash-by-place payout table for the tests to link. The tests go from
 * stored and new series through the link rules and Verify messages of BLPokerTournamentSeries,
 * wallet changes and the prize pool question, to the WinForms form driven by its presenter on the
 * UI thread. A bean's TournamentSeries is read only after Load has finished, and in the form tests
 * the presenter is loaded and shown before the bean loads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go;
using Com.Torsatra.ServiceManager.ReportsBase;

using DevExpress.Mvvm;

using Com.Torsatra.ServiceManager.Tests.Forms;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    /// <summary>
    /// The satellite series form's bean through the registered actions' logic, the repository
    /// and CommManagers to the stand-in and back, and the series' rules (ticket links, wallet);
    /// the WinForms form is not built.
    /// </summary>
    public class SatelliteSeriesTests
    {
        /// <summary>
        /// Id of the series the Edit and Clone tests load; its steps show it as SeriesId in the
        /// Sit'n'Go list.
        /// </summary>
        private const string StoredId = "satellite-series-sunday";

        private static async Task<SatelliteSeriesBean> LoadBean(IServer server, OperationType operationType, BLBaseGUID seriesId)
        {
            // Each call gets its own Messenger and a bean that is not loaded yet.
            var bean = new SatelliteSeriesActionLogic(server).CreateBean(operationType, seriesId, new Messenger());
            var loaded = false;
            // OnLoad is hooked before Load, so the assert after it proves Load called it.
            bean.OnLoad = () => loaded = true;
            await bean.Load();
            Assert.True(loaded);
            return bean;
        }

        private static BLTournamentSetting SitNGo(IServer server, string name, decimal buyIn, TourneySettingStatus? status = null)
        {
            // The fee is a tenth of the buy-in, 3 gives 0.3; GameName is set so Verify finds no
            // missing game for these settings.
            var setting = new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Name = name, BuyIn = buyIn, Fee = buyIn / 10, GameName = "TexasHoldemNL" };
            ((BLBaseTournamentSetting)setting).Status = status;
            // Every setting made here uses the same cash-by-place payout table id.
            setting.SetPayoutTable(PayoutStructureType.CashByPlace, new BLBaseGUID("payout-satellite-cash"));
            return setting;
        }

        [Fact]
        public async Task StoredSeriesOpensFromItsSitNGoRowWithItsLinksAndIsSavedAsACopy()
        {
            // LoginWithSatellites gives a session on which the satellite series actions are
            // offered.
            var server = await PokerSession.LoginWithSatellites();
            var single = SitNGo(server, "Not in a series " + Guid.NewGuid(), 3m);
            // A saved setting outside any series is the row the edit action is refused for below.
            Assert.True(await new TournamentSettingRepository(server).Save(single));
            var folder = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER);
            Assert.Contains(folder.TreeActions, action => action is CreateSatelliteSeriesAction);
            var explorer = await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.SIT_N_GO));
            var edit = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.SIT_N_GO).RowActions.OfType<EditSatelliteSeriesAction>().Single();
            var rows = explorer.Rows.Cast<BLSitNGo>().ToList();
            // A row whose SeriesId is the stored series makes both edit and clone Normal.
            explorer.SetSelectedObjects(new[] { rows.First(row => row.SeriesId == StoredId) });
            Assert.Equal(ActionState.Normal, edit.CheckActionState(new ActionArgs(explorer, false)));
            var cloneAction = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.SIT_N_GO).RowActions.OfType<CloneSatelliteSeriesAction>().Single();
            Assert.Equal(ActionState.Normal, cloneAction.CheckActionState(new ActionArgs(explorer, false)));
            explorer.SetSelectedObjects(new[] { rows.First(row => row.Name == single.Name) });
            Assert.Equal(ActionState.Disabled, edit.CheckActionState(new ActionArgs(explorer, false)));

            // Edit: the links keep their ticket-up and ticket-down settings, the running step shows as
            // open, and the tickets table of the steps is loaded (a ticket up and buy-ins back).
            var bean = await LoadBean(server, OperationType.Edit, new BLBaseGUID(StoredId));
            var series = bean.TournamentSeries;
            Assert.Equal("Sunday satellites", series.Name);
            Assert.Equal(new[] { "Sunday Step 1", "Sunday Step 2", "Sunday Final" }, series.Links.Select(link => link.CurrentTournamentSetting.Name));
            // Links are in step order; each link's up setting is the very object of the next
            // link's current setting, and the next link's down setting is the previous one.
            Assert.Same(series.Links[1].CurrentTournamentSetting, series.Links[0].UpTournamentSetting);
            Assert.Same(series.Links[0].CurrentTournamentSetting, series.Links[1].DownTournamentSetting);
            Assert.Equal(TourneySettingStatus.Opened, series.Links[1].CurrentTournamentSetting.Status);
            // Games maps a game key to its display name.
            Assert.Equal("Texas Hold'em No Limit", bean.Games[series.Links[1].CurrentTournamentSetting.GameName]);
            Assert.True(bean.TournamentSettingStatusesDictionary.ContainsKey(TourneySettingStatus.Opened));
            Assert.NotNull(series.Links[0].CurrentTournamentSetting.Schedule);
            // The fixed payout table of the first step has a ticket-up row and a row of tickets
            // back to itself, but no ticket-down row.
            var tickets = series.GetFixedPayoutTable(series.Links[0]);
            Assert.True(tickets.ContainsTicketUpRow && tickets.ContainsTicketOneSelf && !tickets.ContainsTicketDownRow);
            // Tickets-by-prize-pool tables are among the payout tables offered.
            Assert.Contains(bean.PayoutTablesViewModel.Items, item => item.StructureType == PayoutStructureType.TicketsByPrizePool);
            // The EUR cash wallet is not available to this series.
            Assert.False(bean.IsWalletAvailable(new PocketWallet(PocketType.Cash, new BLBaseGUID("wallet-eur"), "EUR")));

            // Clone: a copy without ids and statuses, stored as a new series of new virgin settings.
            var clone = await LoadBean(server, OperationType.Clone, new BLBaseGUID(StoredId));
            clone.TournamentSeries.Name = "Sunday copy " + Guid.NewGuid();
            // A clone's settings have no Guid until they are saved.
            Assert.All(clone.TournamentSeries.Links, link => Assert.Null(link.CurrentTournamentSetting.Guid));
            var saved = (bool?)null;
            // OnSave receives the save result; it is checked as well as SaveSeries' own return
            // value.
            clone.OnSave = result => saved = result;
            Assert.True(await clone.SaveSeries());
            Assert.True(saved);
            // Reloading the copy by its new Guid shows a new id, three Virgin statuses, every
            // setting pointing at the copy as SeriesId, and the up link rebuilt between the copied
            // steps.
            var copy = (await LoadBean(server, OperationType.Edit, clone.TournamentSeries.Guid)).TournamentSeries;
            Assert.NotEqual(StoredId, copy.Guid.Value);
            Assert.Equal(clone.TournamentSeries.Name, copy.Name);
            Assert.Equal(new TourneySettingStatus?[] { TourneySettingStatus.Virgin, TourneySettingStatus.Virgin, TourneySettingStatus.Virgin },
                copy.Links.Select(link => link.CurrentTournamentSetting.Status));
            Assert.All(copy.Links, link => Assert.Equal(copy.Guid, link.CurrentTournamentSetting.SeriesId));
            Assert.Same(copy.Links[2].CurrentTournamentSetting, copy.Links[1].UpTournamentSetting);
        }

        [Fact]
        public async Task NewSeriesIsVerifiedSavedAndItsDeletedSettingRemoved()
        {
            var server = await PokerSession.Login();
            var bean = await LoadBean(server, OperationType.Create, null);
            var series = bean.TournamentSeries;
            // A new series starts on the USD wallet with the cash pocket.
            Assert.Equal(new BLBaseGUID("wallet-usd"), series.GetWalletId());
            Assert.Equal(PocketType.Cash, series.GetPocketType());
            // cheap has neither game nor payout table and the series has no name, which gives the
            // three Verify messages in this order; dear is complete and adds none.
            var cheap = new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Name = "Step", BuyIn = 5m };
            var dear = SitNGo(server, "Target", 50m);
            series.AddTournamentLink(new BLTournamentSeriesLink(cheap));
            series.AddTournamentLink(new BLTournamentSeriesLink(dear));
            Assert.Equal(new[] { "Series name must be set", "Step: Game must be set", "Step: Payout table must be set" }, series.Verify());

            series.Name = "New series " + Guid.NewGuid();
            // Naming the series, giving cheap a tickets table and a game, and linking it up to
            // dear leaves Verify with nothing to report.
            cheap.SetPayoutTable(PayoutStructureType.TicketsByPrizePool, new BLBaseGUID("payout-satellite-tickets"));
            cheap.GameName = "OmahaPL";
            series.SetTicketUpTournamentSetting(series.Links[0], dear);
            Assert.Empty(series.Verify());
            Assert.True(await bean.SaveSeries());
            // Saving gives the new setting a Guid and sets the series id on the settings of the
            // series.
            Assert.NotNull(cheap.Guid);
            Assert.Equal(series.Guid, dear.SeriesId);

            // A stored setting deleted from the series is removed from the server with the next save,
            // and the link that gave tickets up to it loses that link.
            series.DeleteTournamentLink(series.Links[1]);
            // Deleting the link clears the up link pointing at dear at once, before any save.
            Assert.Null(series.Links[0].UpTournamentSetting);
            Assert.True(await bean.SaveSeries());
            // After the save dear is gone from the server: Get returns an unloaded result.
            Assert.False((await new TournamentSettingRepository(server).Get(dear.Guid)).IsLoaded);
            var stored = (await LoadBean(server, OperationType.Edit, series.Guid)).TournamentSeries;
            Assert.Equal(new[] { "Step" }, stored.Links.Select(link => link.CurrentTournamentSetting.Name));
        }

        [Fact]
        public async Task TicketLinksGoOnlyToOtherSettingsOfTheSeriesUpToDearerAndDownToCheaperOnes()
        {
            var server = await PokerSession.Login();
            var series = new BLPokerTournamentSeries(new BLBaseGUID("wallet-usd"), PocketType.Cash) { Name = "Rules" };
            var low = SitNGo(server, "Low", 1m);
            var middle = SitNGo(server, "Middle", 10m);
            var high = SitNGo(server, "High", 100m);
            foreach (var setting in new[] { low, middle, high })
            {
                series.AddTournamentLink(new BLTournamentSeriesLink(setting));
            }

            var settings = series.Links.Select(link => link.CurrentTournamentSetting).ToList();
            // middle's up candidates are the dearer settings of the series, high, and its down
            // candidates the cheaper ones, low; middle itself is never a candidate.
            Assert.Equal(new[] { high }, BLPokerTournamentSeries.GetTicketUpTournamentSettings(settings, middle));
            Assert.Equal(new[] { low }, BLPokerTournamentSeries.GetTicketDownTournamentSettings(settings, middle));
            // Linking a setting up to itself, up to one outside the series, or down to itself
            // throws TorsatraException.
            Assert.Throws<TorsatraException>(() => series.SetTicketUpTournamentSetting(series.Links[1], middle));
            Assert.Throws<TorsatraException>(() => series.SetTicketUpTournamentSetting(series.Links[1], SitNGo(server, "Elsewhere", 500m)));
            Assert.Throws<TorsatraException>(() => BLPokerTournamentSeries.SetDownTournamentSetting(series.Links[1], middle));

            // Verify names each wrong way of a link and a setting out of the series' wallet.
            series.SetTicketUpTournamentSetting(series.Links[1], low);
            BLPokerTournamentSeries.SetDownTournamentSetting(series.Links[0], high);
            high.WalletId = new BLBaseGUID("wallet-eur");
            Assert.Equal(new[]
            {
                "Low: tickets down must go to a cheaper tournament of the series",
                "Middle: tickets up must go to a dearer tournament of the series",
                "High: the tournament is not in the wallet of the series"
            }, series.Verify());

            // An edited setting takes the place of the old one also in the links to it.
            var edited = SitNGo(server, "Low edited", 2m);
            // ReplaceTournamentSetting swaps the new instance in both as link 0's current setting
            // and as link 1's up setting.
            series.ReplaceTournamentSetting(low, edited);
            Assert.Same(edited, series.Links[0].CurrentTournamentSetting);
            Assert.Same(edited, series.Links[1].UpTournamentSetting);
        }

        [Fact]
        public async Task WalletChangesMoveTheSettingsAndNeedEditableSettingsAndCashForLiveOnes()
        {
            var server = await PokerSession.Login();
            var bean = await LoadBean(server, OperationType.Create, null);
            // A tournament money pocket on the EUR wallet.
            var tournamentMoney = new PocketWallet(PocketType.Tm, new BLBaseGUID("wallet-eur"), "EUR TM");
            var setting = SitNGo(server, "Closed one", 10m, TourneySettingStatus.Closed);
            bean.TournamentSeries.AddTournamentLink(new BLTournamentSeriesLink(setting));
            // With only a closed Sit'n'Go in the series the TM wallet is available, and
            // WalletChanged copies its wallet id and pocket type onto the setting.
            Assert.True(bean.IsWalletAvailable(tournamentMoney));
            bean.WalletChanged(tournamentMoney);
            Assert.Equal(new BLBaseGUID("wallet-eur"), setting.WalletId);
            Assert.Equal(PocketType.Tm, setting.PocketType);
            // Money formatted with "c" and the bean's format provider prints the wallet's label.
            Assert.Equal("EUR TM", new Money(setting.WalletId, setting.PocketType).ToString("c", bean.FormatProvider));

            var live = new BLTournamentSetting(TourneyTypes.Live, server) { Name = "Live" };
            bean.TournamentSeries.AddTournamentLink(new BLTournamentSeriesLink(live));
            // Once a Live tournament joins, the TM wallet is refused while cash USD is still
            // available.
            Assert.False(bean.IsWalletAvailable(tournamentMoney));
            Assert.True(bean.IsWalletAvailable(new PocketWallet(PocketType.Cash, new BLBaseGUID("wallet-usd"), "USD")));
            // The closed setting counts as editable; once it is Opened, even cash USD is refused.
            Assert.True(TournamentSatelliteSeriesPresenter.IsTournamentEditable(setting));
            ((BLBaseTournamentSetting)setting).Status = TourneySettingStatus.Opened;
            Assert.False(bean.IsWalletAvailable(new PocketWallet(PocketType.Cash, new BLBaseGUID("wallet-usd"), "USD")));
        }

        [Fact]
        public async Task OnlyNewTicketLinksUpToALiveTournamentAskToChangeItsPrizePool()
        {
            var server = await PokerSession.Login();
            // A Guid and a name are all the live tournament needs here.
            var live = new BLTournamentSetting(TourneyTypes.Live, server) { Name = "Main event", Guid = new BLBaseGUID("live") };
            // A link whose up setting is the same as its stored up setting has not changed, so
            // there is nothing to ask.
            var stored = new BLTournamentSeriesLink(new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Guid = new BLBaseGUID("kept") })
            {
                UpTournamentSetting = live,
                StoredUpTournamentSetting = live
            };
            Assert.False(new TournamentSettingChange(new[] { stored }).HasLinksForChange);

            // A link without a stored up setting is new, so only it is listed, and the question
            // names the live tournament in quotes.
            var added = new BLTournamentSeriesLink(new BLTournamentSetting(TourneyTypes.SitAndGo, server)) { UpTournamentSetting = live };
            var change = new TournamentSettingChange(new[] { stored, added });
            Assert.Equal(new[] { added }, change.LinksForChange);
            Assert.Contains("'Main event'", change.GetQuestion(OperationType.Create));
        }

        [Fact]
        public void ASitNGoMadeInItsEditorJoinsANewSeriesAndIsShownInTheForm() => UiThread.Run(async () =>
        {
            var server = await PokerSession.LoginWithSatellites();
            var logic = new SatelliteSeriesActionLogic(server);
            var messenger = new Messenger();
            // The bean is created but not loaded; the presenter is attached to the form and shown
            // before bean.Load.
            var bean = logic.CreateBean(OperationType.Create, null, messenger);
            using (var form = new TournamentSatelliteSeriesForm())
            {
                var presenter = new TournamentSatelliteSeriesPresenter(messenger, form, logic.CreatePocketWalletCategories(), bean);
                presenter.Load();
                presenter.Show();
                await bean.Load();

                // "Add Sit'n'Go" opens the editor, whose save hands the new setting (with no
                // schedule) to the series; its info shows it a shootout.
                var editor = await new TournamentSettingActionLogic(server, TourneyTypes.SitAndGo).CreateViewModel(OperationType.Create, null, null);
                var name = "Step " + Guid.NewGuid();
                editor.TournamentSettingGeneralViewModel.LocalizedTextViewModels.First().Name = name;
                editor.TournamentSettingGeneralViewModel.GameSelectionSingleSelectViewModel.SelectedKey = "TexasHoldemNL";
                editor.TournamentSettingGeneralViewModel.BuyInViewModel.BuyIn = 5m;
                editor.TournamentSettingGeneralViewModel.BuyInViewModel.BuyInChangedCommand.Execute(null);
                PokerSettingsTests.Check(editor.TournamentSettingGeneralViewModel.ShootoutViewModel);
                BLBaseTournamentSetting made = null;
                // The saver stores the edited setting in made and reports success when it is not
                // null.
                editor.SetSaver(edited => Task.FromResult((made = edited) != null));
                Assert.True(await ReportsSession.Save(editor));
                Assert.Null(made.Schedule);
                // OnAddTournamentSetting hands the new setting to the series; Application.DoEvents
                // lets the form handle the pending updates before its controls are read.
                bean.OnAddTournamentSetting(made);
                Application.DoEvents();

                Assert.Contains(name + ": ", presenter.GetNodeDisplayValue(form.SelectedNodeItem));
                Assert.Contains("Texas Hold'em No Limit", presenter.GetNodeDisplayValue(form.SelectedNodeItem));
                // The additional info label lists the tournament type, the game and the shootout
                // mark.
                Assert.Equal("Event, Texas Hold'em No Limit, Shootout", Driver.Field<Label>(form, "additionalInfoLabel").Text);

                // The step is not time limited: a proportional table is refused and the step keeps its own.
                var payoutTables = Driver.Field<ComboBox>(form, "payoutTableComboBox");
                var kept = payoutTables.SelectedItem;
                // Picking the proportional-to-chips table is undone: the combo box keeps its old
                // item and the setting stays cash by place.
                payoutTables.SelectedItem = payoutTables.Items.Cast<PayoutTableItemViewModel>().Single(item => item.StructureType == PayoutStructureType.CashProportionalToChips);
                Assert.Same(kept, payoutTables.SelectedItem);
                Assert.Equal(PayoutStructureType.CashByPlace, made.PayoutStructureType);
                // The form is closed before the using block disposes of it.
                form.Close();
            }
        });

        [Fact]
        public void InTheEditFormOnlyEditableStepsOfferTheirTicketLinks() => UiThread.Run(async () =>
        {
            var server = await PokerSession.LoginWithSatellites();
            var logic = new SatelliteSeriesActionLogic(server);
            var messenger = new Messenger();
            var bean = logic.CreateBean(OperationType.Edit, new BLBaseGUID(StoredId), messenger);
            using (var form = new TournamentSatelliteSeriesForm())
            {
                var presenter = new TournamentSatelliteSeriesPresenter(messenger, form, logic.CreatePocketWalletCategories(), bean);
                presenter.Load();
                presenter.Show();
                await bean.Load();
                Application.DoEvents();

                // With no step chosen a changed payout table has nothing to go to.
                Assert.Null(form.SelectedNodeItem);
                // With no step selected, PayoutTableChanged is called and the test goes on.
                presenter.PayoutTableChanged();

                // The running step is only viewed, so its ticket links are locked; a virgin step's are not.
                var ticketUp = Driver.Field<ComboBox>(form, "ticketUpComboBox");
                var ticketDown = Driver.Field<ComboBox>(form, "ticketDownComboBox");
                // The node items are read from the list box in the order shown; index 1 is the
                // running step and index 0 a virgin one.
                var nodes = Driver.Field<ListBox>(form, "nodesListBox").Items.Cast<TournamentSeriesLinkNodeItem>().ToList();
                // Setting SelectedNodeItem is what decides whether the ticket combo boxes are
                // enabled.
                form.SelectedNodeItem = nodes[1];
                Assert.False(ticketUp.Enabled || ticketDown.Enabled);
                form.SelectedNodeItem = nodes[0];
                Assert.True(ticketUp.Enabled && ticketDown.Enabled);
                // Closed before disposal, as in the form test above.
                form.Close();
            }
        });
    }
}
