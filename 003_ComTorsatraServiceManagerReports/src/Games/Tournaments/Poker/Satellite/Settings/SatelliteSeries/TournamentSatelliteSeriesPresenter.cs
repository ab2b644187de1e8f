/*
 * Drives a form for creating, cloning or editing a poker satellite series. A series is a list of
 * links, and each link wraps a tournament setting plus optional ticket-up and ticket-down target
 * settings. The constructor wires bean callbacks to the form and this presenter and subscribes to
 * payout-table edits. Show disables the form, Load sets the title and wallet by operation type,
 * and OnLoad fills the node list and enables editing. Selecting a node rebuilds the info panels,
 * payout table selection and ticket lists. A payout table change is written into the setting, may
 * load a TicketsByPrizePool table asynchronously, and clears ticket targets the table cannot pay;
 * Save verifies the series and hands it to bean.Save.
 */
using DevExpress.Mvvm;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries {
    /// <summary>
    /// The selected node lives in the form, not here. tournamentSeries is null until Load (Create)
    /// or OnLoad (Clone, Edit) assigns it, and most methods use it without a null check, so they
    /// must not run before that.
    /// </summary>
    class TournamentSatelliteSeriesPresenter {
        private readonly TournamentSatelliteSeriesForm form;
        private readonly SatelliteSeriesBean bean;
        private readonly BLConstants constants;
        /// <summary>
        /// Not readonly because it is assigned in Load or OnLoad, after construction.
        /// </summary>
        private BLPokerTournamentSeries tournamentSeries;
        /// <summary>
        /// Holds one node per series link; it is handed to the form by SetNodes in OnLoad, and
        /// later additions and removals here are followed by form.UpdateNodes.
        /// </summary>
        private readonly List<TournamentSeriesLinkNodeItem> nodeItems;
        private readonly PocketWalletCategories pocketWalletCategories;

        /// <summary>
        /// The presenter is given to the form before the bean callbacks are set. The two editor
        /// callbacks route a new or edited tournament setting back into AddTournamentSeriesLink and
        /// OnEditTournamentSetting.
        /// </summary>
        public TournamentSatelliteSeriesPresenter(IMessenger messenger, TournamentSatelliteSeriesForm form, PocketWalletCategories pocketWalletCategories, SatelliteSeriesBean bean) {
            this.form = form;
            this.pocketWalletCategories = pocketWalletCategories;
            this.bean = bean;
            form.SetPresenter(this);
            form.SetPayoutTableViewModel(bean.PayoutTablesViewModel);
            bean.OnLoad = form.OnLoad;
            bean.OnSave = form.OnSave;
            bean.OnAddTournamentSetting = AddTournamentSeriesLink;
            bean.OnEditTournamentSetting = OnEditTournamentSetting;
            this.constants = bean.Constants;
            nodeItems = new List<TournamentSeriesLinkNodeItem>();
            messenger.Register(this, new Action<PayoutTableEditedMessage>(OnPayoutTableEdited));
        }

        /// <summary>
        /// Runs as async void, so every failure is caught here and reported through MessageHelper.
        /// Only TicketsByPrizePool tables are reloaded, and this happens even when the series
        /// already holds that table, so edited content is fetched again. In the catch, selection is
        /// re-enabled so a failed load does not leave it disabled.
        /// </summary>
        private async void OnPayoutTableEdited(PayoutTableEditedMessage message) {
            if (message.PayoutTableType != PayoutStructureType.TicketsByPrizePool) {
                return;
            }

            try {
                if (bean.LoadPayoutTable != null) {
                    form.EnablePayoutTableSelection(false);
                    await bean.LoadPayoutTable(message.PayoutTableId);
                    form.EnablePayoutTableSelection(true);
                }

                // Reapplies the currently selected payout table to the selected setting. It runs
                // even when bean.LoadPayoutTable is null.
                PayoutTableChanged();
            } catch (Exception ex) {
                form.EnablePayoutTableSelection(true);
                MessageHelper.ProcessError(ex);
            }
        }

        /// <summary>
        /// Matches on the link's current setting with ==. SingleOrDefault also throws if two nodes
        /// match, and a missing node raises TorsatraException with the setting's name.
        /// </summary>
        private TournamentSeriesLinkNodeItem FindNodeItem(BLBaseTournamentSetting initialTournamentSetting) {
            var nodeItem = nodeItems.SingleOrDefault(item => item.CurrentTournamentSetting == initialTournamentSetting);
            if (nodeItem == null) {
                throw new TorsatraException("Cant find tournament: " + initialTournamentSetting.Name);
            }
            return nodeItem;
        }

        /// <summary>
        /// Loads a table only if it is TicketsByPrizePool and not already held by the series.
        /// Selection is disabled during the await so the user cannot switch tables mid-load. There
        /// is no try here; callers catch errors.
        /// </summary>
        private async Task LoadTicketsByPrizePoolPayoutTableIfNeeded(PayoutStructureType payoutTableType, BLBaseGUID payoutTableId) {
            if (payoutTableType != PayoutStructureType.TicketsByPrizePool) {
                return;
            }

            if (tournamentSeries.ContainsFixedPayoutTable(payoutTableId)) {
                return;
            }

            if (bean.LoadPayoutTable != null) {
                form.EnablePayoutTableSelection(false);
                await bean.LoadPayoutTable(payoutTableId);
                form.EnablePayoutTableSelection(true);
            }
        }

        /// <summary>
        /// The node is looked up by the initial setting before the series replaces it with the
        /// edited one. A selected node gets a full panel refresh. Any other node only has its
        /// ticket targets trimmed to fit the new payout table, which must not be null.
        /// </summary>
        private void OnEditTournamentSetting(BLBaseTournamentSetting initialTournamentSetting, BLBaseTournamentSetting tournamentSetting) {
            var nodeItem = FindNodeItem(initialTournamentSetting);
            form.UpdateTournamentNodeItem(nodeItem);
            tournamentSeries.ReplaceTournamentSetting(initialTournamentSetting, tournamentSetting);
            if (nodeItem == SelectedNodeItem) {
                OnSelectedTournamentChanged();
            } else {
                var payoutTableId = tournamentSetting.PayoutTableId;
                if (tournamentSetting.PayoutTableType == null){
                    throw new TorsatraException("PayoutTableType cant be null");
                }
                PayoutStructureType payoutTableType = tournamentSetting.PayoutTableType.Value;
                UpdateTournamentLink(nodeItem, payoutTableType, payoutTableId);
            }
        }

        /// <summary>
        /// async void wrapper that catches load errors and reports them instead of letting them
        /// escape.
        /// </summary>
        private async void UpdateTournamentLink(TournamentSeriesLinkNodeItem nodeItem, PayoutStructureType payoutTableType, BLBaseGUID payoutTableId) {
            try {
                await LoadTicketsByPrizePoolPayoutTableIfNeeded(payoutTableType, payoutTableId);
                UpdateTournamentLink(nodeItem, payoutTableType);
            } catch (Exception ex) {
                MessageHelper.ProcessError(ex);
            }
        }

        /// <summary>
        /// Leaves the form disabled and unsaveable; OnLoad is what enables it.
        /// </summary>
        public void Show() {
            form.EnableSave(false);
            form.Enable(false);
            form.Show();
        }
        /// <summary>
        /// Only Create takes the series from the bean here, because OnLoad skips Create; Clone and
        /// Edit get theirs in OnLoad. Edit locks the wallet and hides the enable-series option.
        /// </summary>
        public void Load() {
            var liveTournaments = bean.AvailableFeatures.Contains(FeatureKeys.POKER_LIVE_TOURNAMENTS);
            form.ShowLiveTournamentSetting(liveTournaments);
            form.AddWallets(pocketWalletCategories.Categories);
            var operationType = bean.OperationType;
            switch (operationType) {
                case OperationType.Clone:
                    form.Text = Resources.CREATE_POKER_SATELLITE_SERIES;
                    form.HideTournamentSettingInfo();
                    break;
                case OperationType.Create:
                    this.tournamentSeries = bean.TournamentSeries;
                    form.Text = Resources.CREATE_POKER_SATELLITE_SERIES;
                    form.PocketWallet = pocketWalletCategories.Get(tournamentSeries.GetPocketType(), tournamentSeries.GetWalletId());
                    break;
                case OperationType.Edit:
                    form.Text = Resources.EDIT_POKER_SATELLITE_SERIES;
                    form.SetWalletReadonly(true);
                    form.HideTournamentSettingInfo();
                    form.SetVisibleEnableSeries(false);
                    break;
                default:
                    throw new TorsatraException("Unsupported operation type: " + operationType);
            }
        }

        /// <summary>
        /// Shows the tournament info panel only when the series has at least one link, then
        /// recomputes Save.
        /// </summary>
        private void Update() {
            bool hasLinks = tournamentSeries.Links.Count > 0;
            form.ShowTournamentSettingInfo(hasLinks);
            EnableSave();
        }

        /// <summary>
        /// Save needs a non-blank name and, except in Edit, at least one link. For example, a name
        /// of spaces disables it; Create with name "A" and zero links disables it; Edit with zero
        /// links enables it.
        /// </summary>
        public void EnableSave() {
            var isEdit = bean.OperationType == OperationType.Edit;
            form.EnableSave(form.SeriesName.Trim().Length > 0 && (isEdit || tournamentSeries.Links.Count > 0));
        }

        private static TournamentSeriesLinkNodeItem CreateNodeItem(BLTournamentSeriesLink link) {
            return new TournamentSeriesLinkNodeItem(link);
        }

        /// <summary>
        /// In Clone and Edit, the series, name and wallet come from the bean here; Create already
        /// set the series in Load. Nodes are built only when a series exists, then the form is
        /// enabled and the info and Save states are refreshed.
        /// </summary>
        public void OnLoad() {
            if (bean.OperationType != OperationType.Create && bean.TournamentSeries != null) {
                tournamentSeries = bean.TournamentSeries;
                form.SeriesName = tournamentSeries.Name;
                form.PocketWallet = pocketWalletCategories.Get(tournamentSeries.GetPocketType(), tournamentSeries.GetWalletId());
            }

            if (tournamentSeries != null) {
                nodeItems.AddRange(tournamentSeries.Links.Select(CreateNodeItem).ToList());
            }

            form.SetNodes(nodeItems);
            form.Enable(true);
            Update();
        }

        //wallet
        public void SelectedWalletChanged() {
            // The bean is told first. Live tournament settings are enabled only for the Cash
            // pocket, and the nodes are redrawn.
            bean.WalletChanged?.Invoke(form.PocketWallet);
            form.EnableLiveTournamentSetting(form.PocketWallet.Pocket == PocketType.Cash);
            form.UpdateNodes();
        }

        /// <summary>
        /// An empty series may change wallet freely. A wallet the bean reports as unavailable is
        /// refused without asking; otherwise the user must answer Yes.
        /// </summary>
        public bool CanChangeTournamentSettingsWallet(PocketWallet pocketWallet) {
            if (tournamentSeries.Links.Count == 0) {
                return true;
            }
            if (!bean.IsWalletAvailable(pocketWallet)) {
                return false;
            }
            var walletName = pocketWallet;
            string message = string.Format(Resources.Q_CHANGE_SERIES_CURRENCY, walletName);
            return MessageHelper.ShowQuestionMessage(message) == DialogResult.Yes;
        }

        // Tournaments
        private void AddTournamentSeriesLink(BLBaseTournamentSetting tournamentSetting) {
            var link = new BLTournamentSeriesLink(tournamentSetting);
            tournamentSeries.AddTournamentLink(link);
            var nodeItem = CreateNodeItem(link);
            nodeItems.Add(nodeItem);
            form.UpdateNodes();
            SelectedNodeItem = nodeItem;
            Update();
        }

        /// <summary>
        /// Selection is stored only in the form, so reading it after form.UpdateNodes reflects
        /// whatever the form now selects.
        /// </summary>
        private TournamentSeriesLinkNodeItem SelectedNodeItem {
            get { return form.SelectedNodeItem; }
            set { form.SelectedNodeItem = value; }
        }

        /// <summary>
        /// Null when no node is selected.
        /// </summary>
        private BLTournamentSeriesLink SelectedTournamentLink {
            get { return SelectedNodeItem?.TournamentSeriesLink; }
        }

        /// <summary>
        /// Does nothing without a selection. Live tournaments get no payout table or ticket panels,
        /// and the selected key is cleared. Others set the payout key and time limit before
        /// UpdateTournamentUserInfo reads SelectedItem, then fill the up and down target lists and
        /// their current choices.
        /// </summary>
        public void OnSelectedTournamentChanged() {
            if (SelectedTournamentLink == null) {
                return;
            }

            UpdateTournamentInfo();

            var tournamentSeriesLink = SelectedTournamentLink;
            var tournamentSetting = tournamentSeriesLink.CurrentTournamentSetting;
            if (tournamentSetting.TourneyType == TourneyTypes.Live) {
                form.SetPayoutTableVisible(false);
                form.ShowTicketPanels(false, false, false);
                bean.PayoutTablesViewModel.SelectedKey = null;
                return;
            }

            form.SetPayoutTableVisible(true);
            bean.PayoutTablesViewModel.SelectedKey = tournamentSetting.PayoutTableId;
            bean.PayoutTablesViewModel.SetTimeLimited(tournamentSetting.TimeLimited);
            // ticket up items
            AddTicketUpItems();
            form.UpTournamentSetting = tournamentSeriesLink.UpTournamentSetting;
            // The own-tournament cost is shown in the series wallet, not the setting's own wallet.
            var totalCost = new Money(tournamentSetting.TotalCost, tournamentSeries.GetWalletId(), tournamentSeries.GetPocketType());
            form.SetOneSelfTournament(totalCost, bean.FormatProvider);
            // ticket down items
            AddTicketDownItems();
            form.DownTournamentSetting = tournamentSeriesLink.DownTournamentSetting;

            UpdateTournamentUserInfo();
        }

        /// <summary>
        /// Turns each candidate setting into a description formatted with the bean's format
        /// provider.
        /// </summary>
        private List<SatelliteTournamentDescription> GetDescriptions(IReadOnlyList<BLBaseTournamentSetting> tournamentSettings) =>
            tournamentSettings.Select(setting => new SatelliteTournamentDescription(setting, bean.FormatProvider)).ToList();

        private void AddTicketUpItems() {
            var tournamentSettings = form.GetTicketUpTournamentSettings();
            form.AddTicketUpItems(GetDescriptions(tournamentSettings));
        }

        private void AddTicketDownItems() {
            var tournamentSettings = form.GetTicketDownTournamentSettings();
            form.AddTicketDownItems(GetDescriptions(tournamentSettings));
        }

        /// <summary>
        /// Returns text only for periodical schedules. The start is StartDate plus the earliest
        /// start time, so StartTimes must not be empty, since Min throws on an empty sequence. A
        /// finish date gives "start–finish zone"; otherwise MaxStarts 5 gives "5 starts from start
        /// zone"; otherwise "from start zone".
        /// </summary>
        private string GetScheduleDates(BLBaseSchedule schedule) {
            var dateTimeSchedule = schedule as BLBasePeriodicalSchedule;
            if (dateTimeSchedule == null) {
                return string.Empty;
            }
            var startDateTime = dateTimeSchedule.StartDate + dateTimeSchedule.StartTimes.Min();
            var startDate = FormatScheduleDate(startDateTime);
            var zoneName = dateTimeSchedule.TimeZone.GetShortName();
            if (dateTimeSchedule.FinishDate != null) {
                var finishDate = FormatScheduleDate(dateTimeSchedule.FinishDate.Value.LocalDateTime);
                return $"{startDate}{'–'}{finishDate} {zoneName}";
            }

            if (dateTimeSchedule.MaxStarts != null) {
                return $"{dateTimeSchedule.MaxStarts} starts from {startDate} {zoneName}";
            }

            return $"from {startDate} {zoneName}";
        }

        private static string FormatScheduleDate(LocalDateTime dateTime) {
            // The time is wrapped in a size=-1 markup tag, separate from the dd.MM.yyyy date.
            var time = $"<size={-1}>{dateTime:HH:mm}</size>";
            return $"{dateTime:dd.MM.yyyy} {time}";
        }

        /// <summary>
        /// Builds comma-joined tags in a fixed order: Event, game, guarantee, rebuy, knockout,
        /// shootout, time-limited, deal making, anonymous, boost, freeroll. Event is added for cash
        /// payout types only. Rebuy needs the rebuy prize fee, fee and chips all nonzero, and
        /// Rebuy+Addon additionally needs all three addon values nonzero. Rebuy fee set but chips
        /// zero gives no tag. Dictionary lookups throw for unknown keys.
        /// </summary>
        private string GetTournamentAdditionalInfo(BLBaseTournamentSetting tournamentSetting) {
            ICollection<string> additionalInfo = new List<string>();

            if (tournamentSetting.PayoutTableType == null){
                throw new TorsatraException("PayoutTableType cant be null");
            }
            PayoutStructureType payoutTableType = tournamentSetting.PayoutTableType.Value;
            if (payoutTableType == PayoutStructureType.CashByPlace || payoutTableType == PayoutStructureType.CashProportionalToChips){
                additionalInfo.Add(Resources.EVENT);
            }

            string gameName = bean.Games[tournamentSetting.GameName];
            // Chinese poker settings that are not Live get the fantasy suffix appended to the game
            // name.
            if (tournamentSetting is BLChinesePokerTournamentSetting chineseSetting && tournamentSetting.TourneyType != TourneyTypes.Live) {
                string fantasyType = bean.FantasyGameSuffixesDictionary[chineseSetting.FantasyType];
                gameName = gameName + " " + fantasyType;
            }
            additionalInfo.Add(gameName);

            if (tournamentSetting.GuaranteedPrize != decimal.Zero) {
                var guaranteedPrize = new Money(tournamentSetting.GuaranteedPrize, tournamentSeries.GetWalletId(), tournamentSeries.GetPocketType());
                additionalInfo.Add(Resources.GTD + guaranteedPrize.ToString(bean.FormatProvider));
            }

            if (tournamentSetting.RebuyPrizeFee != decimal.Zero
                && tournamentSetting.RebuyFee != decimal.Zero
                && tournamentSetting.RebuyChips != decimal.Zero) {
                if (tournamentSetting.AddonPrizeFee != decimal.Zero
                    && tournamentSetting.AddonFee != decimal.Zero
                    && tournamentSetting.AddonChips != decimal.Zero) {
                    additionalInfo.Add(Resources.REBUY_PLUS_ADDON);
                } else {
                    additionalInfo.Add(Resources.REBUY);
                }
            }

            if (!constants.KnockoutType.None.Equals(tournamentSetting.KnockoutType)) {
                additionalInfo.Add(bean.KnockoutTypesDictionary[tournamentSetting.KnockoutType]);
            }

            if (tournamentSetting.Shootout) {
                additionalInfo.Add(Resources.SHOOTOUT);
            }

            if (tournamentSetting.TimeLimited) {
                additionalInfo.Add(Resources.TIME_LIMITED);
            }

            if (tournamentSetting.DealMakingSettings.Enabled) {
                additionalInfo.Add(Resources.DEAL_MAKING);
            }
            if (tournamentSetting.Anonymous) {
                additionalInfo.Add(Resources.ANONYMOUS);
            }
            if (tournamentSetting is BLPokerTournamentSettings pokerTournamentSetting) {
                if (pokerTournamentSetting.BoostPoker) {
                    additionalInfo.Add(Resources.BOOST);
                }
            }

            if (tournamentSetting.TotalCost == 0) {
                additionalInfo.Add(Resources.FREEROLL);
            }
            
            return string.Join(", ", additionalInfo);
        }

        /// <summary>
        /// A zero total cost gives "(Freeroll)". Otherwise it gives "(buy-in + fee)", with " +
        /// bounty" appended only when the knockout bounty is set and nonzero. The amounts are
        /// formatted without a wallet.
        /// </summary>
        private string GetBuyInDetails(BLBaseTournamentSetting tournamentSetting) {
            if (tournamentSetting.TotalCost == 0) {
                return "(" + Resources.FREEROLL + ")";
            }
            var builder = new StringBuilder();
            builder.Append('(');
            builder.Append(new Money(tournamentSetting.BuyIn));
            builder.Append(" + ");
            builder.Append(new Money(tournamentSetting.Fee));
            if (tournamentSetting.KnockoutBounty != null && tournamentSetting.KnockoutBounty.Value != 0) {
                builder.Append(" + ");
                builder.Append(new Money(tournamentSetting.KnockoutBounty.Value));
            }
            builder.Append(')');

            return builder.ToString();
        }

        /// <summary>
        /// In Edit mode, the status decides the Edit or View label, deletability, and read-only
        /// state for both the setting and the payout table. The total cost is the amount followed
        /// by the setting's wallet formatted with "c". A schedule is shown for non-sit-and-go
        /// settings that have one, as the "m5" form plus a dates line when GetScheduleDates returns
        /// text.
        /// </summary>
        private void UpdateTournamentInfo() {
            var tournamentSeriesLink = SelectedTournamentLink;
            var tournamentSetting = tournamentSeriesLink.CurrentTournamentSetting;
            if (bean.OperationType == OperationType.Edit) {
                var editable = IsTournamentEditable(tournamentSetting);
                form.SetEditTournamentSettingText(editable ? "Edit" : "View");
                form.SetDeleteTournamentEnabled(IsTournamentDeletable(tournamentSetting));
                form.SetEditTournamentSettingReadonly(!editable);
                bean.PayoutTablesViewModel.IsReadOnly = !editable;
            }

            var groupControlText = string.Format(Resources.X_INFO, bean.TourneyTypesDictionary[tournamentSetting.TourneyType]);
            form.SetTournamentSettingInfoGroupControl(groupControlText);

            form.SetTournamentSettingName(tournamentSetting.Name);
            form.SetAdditionalInfo(GetTournamentAdditionalInfo(tournamentSetting));
            var totalCost = new Money(tournamentSetting.TotalCost) + " " + new Money(tournamentSetting.WalletId, tournamentSetting.PocketType).ToString("c", bean.FormatProvider);
            form.SetTotalCost(totalCost);
            form.SetBuyInDetails(GetBuyInDetails(tournamentSetting));
            var canShowSchedule = tournamentSetting.TourneyType != TourneyTypes.SitAndGo && tournamentSetting.Schedule != null;
            form.ShowSchedule(canShowSchedule);
            if (canShowSchedule) {
                var schedule = tournamentSetting.Schedule;
                var scheduleBuilder = new StringBuilder();
                scheduleBuilder.Append(schedule.ToString("m5", null));
                var scheduleDates = GetScheduleDates(schedule);
                if (!string.IsNullOrEmpty(scheduleDates)) {
                    scheduleBuilder.AppendLine();
                    scheduleBuilder.Append(scheduleDates);
                }

                form.SetSchedule(scheduleBuilder.ToString());
            }
        }

        /// <summary>
        /// Starts from the payout-type notice, then may set the past-finish-date notice and return
        /// early. Otherwise it may set a ticket-up warning when an up target exists and the table
        /// is not TicketsForSurviving. The two ticket-up conditions exclude each other, since one
        /// needs minBuyIn at or below the guarantee and the other needs it above.
        /// </summary>
        private void UpdateTournamentUserInfo() {
            var tournamentSeriesLink = SelectedTournamentLink;
            var tournamentSetting = tournamentSeriesLink.CurrentTournamentSetting;

            var hasUpTournamentSetting = tournamentSeriesLink.UpTournamentSetting != null;

            // Reads the table selected in the view model, so SelectedKey must already be set for
            // this link.
            var payoutTableType = bean.PayoutTablesViewModel.SelectedItem.StructureType;
            if (payoutTableType == PayoutStructureType.CashByPlace || payoutTableType == PayoutStructureType.CashProportionalToChips) {
                form.SetTournamentSettingUserInfo(Resources.PAYOUT_TABLE_ONLY_FOR_ROOT_TOURNAMENT);
            } else {
                form.SetTournamentSettingUserInfo(string.Empty);
            }

            var tourneyType = tournamentSetting.TourneyType;
            var scheduleTypes = constants.ScheduleTypes;
            // A repeating sit-and-go whose finish date is already past gets only this notice; a
            // sit-and-go made in its editor has no schedule.
            if (tourneyType == TourneyTypes.SitAndGo && tournamentSetting.Schedule != null && !tournamentSetting.Schedule.Type.Equals(scheduleTypes.Once)) {
                var schedule = tournamentSetting.Schedule as BLBasePeriodicalSchedule;
                if (schedule != null) {
                    if (schedule.FinishDate != null) {
                        var now = SystemClock.Instance.GetCurrentInstant();
                        if (schedule.FinishDate.Value.ToInstant() < now) {
                            form.SetTournamentSettingUserInfo(Resources.SATELLITE_SCHEDULE_END_DATE_HAS_PASSED);
                            return;
                        }
                    }
                }
            }

            if (hasUpTournamentSetting && payoutTableType != PayoutStructureType.TicketsForSurviving) {
                // The target's price is its buy-in plus fee, compared with the smallest pool this
                // setting can collect, which is its buy-in times MinPlayers.
                var ticketUpPrizePool = tournamentSeriesLink.UpTournamentSetting.BuyIn + tournamentSeriesLink.UpTournamentSetting.Fee;
                var minBuyIn = tournamentSetting.BuyIn * tournamentSetting.MinPlayers;
                var guaranteedPrize = tournamentSetting.GuaranteedPrize;

                if (minBuyIn <= guaranteedPrize && guaranteedPrize < ticketUpPrizePool) {
                    form.SetTournamentSettingUserInfo($"{Resources.GUARANTEED_PRIZE_IS_LOWER_TICKET_UP}\n");
                }
                if (guaranteedPrize < minBuyIn && minBuyIn < ticketUpPrizePool) {
                    // Example: target 100+10 gives 110; buy-in 10 and 5 minimum players give 50;
                    // with no guarantee, 0 < 50 < 110 holds, and ceil(110 / 10) gives 11.
                    var tournamentCount = (int)Math.Ceiling(ticketUpPrizePool / tournamentSetting.BuyIn);
                    form.SetTournamentSettingUserInfo(string.Format(Resources.SATELLITE_TOURNAMENT_WARNING, tournamentCount));
                }
            }
        }

        /// <summary>
        /// Builds markup for a node. Deleted nodes are wrapped in strikethrough. The first line is
        /// the name and total cost in the setting's own wallet, plus the schedule for
        /// non-sit-and-go settings, greyed when the status is set and not Opened. The second, grey
        /// line holds the additional-info tags.
        /// </summary>
        public string GetNodeDisplayValue(TournamentSeriesLinkNodeItem item) {
            var tournamentSetting = item.CurrentTournamentSetting;

            var text = new StringBuilder();
            if (item.IsDeleted) {
                text.Append("<s>");
            }
            text.AppendFormat("<font size={0}>", 2);
            text.Append(tournamentSetting.Name);
            text.Append(": ");
            var buyIn = new Money(tournamentSetting.TotalCost, tournamentSetting.WalletId, tournamentSetting.PocketType);
            var buyInDisplayValue = buyIn.ToString(bean.FormatProvider);
            text.Append(buyInDisplayValue);
            if (tournamentSetting.TourneyType != TourneyTypes.SitAndGo && tournamentSetting.Schedule != null) {
                if (tournamentSetting.Status != null && tournamentSetting.Status != TourneySettingStatus.Opened) {
                    text.Append("<font color=#AAAAAA>");
                }
                text.Append(" (");
                text.Append(tournamentSetting.Schedule);
                text.Append(")");
                if (tournamentSetting.Status != null && tournamentSetting.Status != TourneySettingStatus.Opened) {
                    text.Append("</font>");
                }
            }
            text.Append("</font>");
            text.Append("<br>");
            text.Append("<font color=#AAAAAA>");
            text.Append(GetTournamentAdditionalInfo(tournamentSetting));
            text.Append("</font>");

            if (item.IsDeleted) {
                text.Append("</s>");
            }

            return text.ToString();
        }

        /// <summary>
        /// Shows the type and quoted name. Non-sit-and-go settings with a schedule add its "m" form
        /// and a dates line, and a status, when present, adds a line with its display name.
        /// </summary>
        public string GetTournamentLinkTooltip(TournamentSeriesLinkNodeItem link) {
            var tournamentSetting = link.TournamentSeriesLink.CurrentTournamentSetting;
            var sb = new StringBuilder();
            sb.Append(bean.TourneyTypesDictionary[tournamentSetting.TourneyType]).Append(": ");
            sb.Append("'").Append(tournamentSetting.Name).Append("'");
            var schedule = tournamentSetting.Schedule;
            if (tournamentSetting.TourneyType != TourneyTypes.SitAndGo && schedule != null) {
                sb.Append(" (").Append(schedule.ToString("m", null)).Append(")");
                var scheduleDates = GetScheduleDates(schedule);
                if (!string.IsNullOrEmpty(scheduleDates)) {
                    sb.AppendLine();
                    sb.Append(scheduleDates);
                }
            }
            if (tournamentSetting.Status != null) {
                sb.AppendLine();
                sb.AppendFormat(Resources.CURRENT_STATUS_IS_X, bean.TournamentSettingStatusesDictionary[tournamentSetting.Status.Value]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns early if the choice is unchanged. The selected node is saved and restored around
        /// UpdateNodes so the redraw does not lose the selection.
        /// </summary>
        public void SetTicketUpTournamentSetting() {
            var tournamentSeriesLink = SelectedTournamentLink;
            var selectedTournamentSetting = form.UpTournamentSetting;
            if (tournamentSeriesLink.UpTournamentSetting == selectedTournamentSetting) {
                return;
            }
            tournamentSeries.SetTicketUpTournamentSetting(tournamentSeriesLink, selectedTournamentSetting);
            var selectedNodeItem = SelectedNodeItem;
            form.UpdateNodes();
            SelectedNodeItem = selectedNodeItem;
        }

        public void SetTicketDownTournamentSetting() {
            // Goes through the static series method and does not redraw the nodes, unlike the
            // ticket-up path.
            BLPokerTournamentSeries.SetDownTournamentSetting(SelectedTournamentLink, form.DownTournamentSetting);
        }

        /// <summary>
        /// The name and enable flag are copied before checks so Verify sees them. When links need a
        /// prize pool change, a false result from that step aborts the save. An empty verify list
        /// disables Save and calls bean.Save; otherwise the errors are shown as one message.
        /// </summary>
        public void Save() {
            tournamentSeries.Name = form.SeriesName;
            tournamentSeries.EnableSeries = form.EnableSeries;
            var compareLinks = new TournamentSettingChange(tournamentSeries.Links);
            if (compareLinks.HasLinksForChange) {
                if (!compareLinks.ChangePrizePoolForUpLiveTournament(bean.OperationType)) {
                    return;    
                }
            }
            
            var verify = tournamentSeries.Verify();
            if (CollectionUtils.IsEmpty(verify)) {
                form.EnableSave(false);
                bean.Save?.Invoke();
                return;
            }

            MessageHelper.ShowErrorMessage(BLHelper.GetStringFromList(verify));
        }

        public void DeleteSelectedTournamentLink() {
            // Only an explicit No cancels.
            if (MessageHelper.ShowQuestionMessage("Do you want to delete tournament setting?\nThis action can not be reversed!") == DialogResult.No) {
                return;
            }
            // The link is removed from the series first; SelectedTournamentLink still reads the
            // form's unchanged selection afterwards.
            tournamentSeries.DeleteTournamentLink(SelectedTournamentLink);
            // A setting with no Guid has its node removed outright; a setting with a Guid keeps
            // its node, marked deleted so it is drawn struck through.
            if (SelectedTournamentLink.CurrentTournamentSetting.Guid == null) {
                nodeItems.Remove(SelectedNodeItem);
            } else {
                SelectedNodeItem.IsDeleted = true;
            }
            form.UpdateNodes();
            Update();
        }

        /// <summary>
        /// With isLoaded true the form closes; otherwise only the Save state is recomputed.
        /// </summary>
        public void OnSave(bool isLoaded) {
            if (isLoaded) {
                Close();
                return;
            }
            EnableSave();
        }
        public void Close() {
            form.Close();
        }

        public void EditTournament() {
            // Opens the bean's editor for the selected setting, whose result returns through
            // OnEditTournamentSetting.
            bean.EditTournamentSetting?.Invoke(SelectedTournamentLink.CurrentTournamentSetting);
        }

        public void CreateSitNGo() {
            bean.CreateSitNGoSetting?.Invoke();
        }
        public void CreateLiveTournament() {
            bean.CreateLiveTournamentSetting?.Invoke();
        }
        public void CreateTournament() {
            bean.CreateRegularTournamentSetting?.Invoke();
        }

        /// <summary>
        /// The three flags are ticket-up, own-tournament and ticket-down panels. Cash tables hide
        /// all three, and TicketsForSurviving shows only ticket-up. TicketsByPrizePool follows the
        /// rows in the series' fixed table. Nodes are redrawn when an up target existed that the
        /// table cannot pay; an unknown type throws.
        /// </summary>
        private void UpdateTicketPanelsVisible() {
            var link = SelectedTournamentLink;
            var structureType = bean.PayoutTablesViewModel.SelectedItem.StructureType;
            switch (structureType) {
                case PayoutStructureType.CashByPlace:
                case PayoutStructureType.CashProportionalToChips:
                    form.ShowTicketPanels(false, false, false);
                    if (link.UpTournamentSetting != null) {
                        form.UpdateNodes();
                    }
                    break;
                case PayoutStructureType.TicketsByPrizePool:
                    var fixedPayoutTable = tournamentSeries.GetFixedPayoutTable(link);
                    form.ShowTicketPanels(fixedPayoutTable.ContainsTicketUpRow, fixedPayoutTable.ContainsTicketOneSelf, fixedPayoutTable.ContainsTicketDownRow);
                    if (!fixedPayoutTable.ContainsTicketUpRow && link.UpTournamentSetting != null) {
                        form.UpdateNodes();
                    }
                    break;
                case PayoutStructureType.TicketsForSurviving:
                    form.ShowTicketPanels(true, false, false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(structureType));
            }
        }

        /// <summary>
        /// Ignored with no selection or for Live settings. Otherwise the selected table's type and
        /// key are written into the setting, the focused node is refreshed, and the user info is
        /// recomputed, all before the async step trims targets.
        /// </summary>
        public void PayoutTableChanged() {
            var tournamentSetting = SelectedTournamentLink?.CurrentTournamentSetting;
            if (tournamentSetting == null || TourneyTypes.Live == tournamentSetting.TourneyType) {
                return;
            }
            var payoutTableItem = bean.PayoutTablesViewModel.SelectedItem;
            var payoutTableType = payoutTableItem.StructureType;
            var payoutTableId = payoutTableItem.Key;
            tournamentSetting.SetPayoutTable(payoutTableType, payoutTableId);
            form.RefreshFocusedNode();
            UpdateTournamentUserInfo();
            UpdateSelectedTournamentLink(payoutTableType, payoutTableId);
        }

        /// <summary>
        /// The await comes first so the fixed table is held by the series when GetFixedPayoutTable
        /// reads it for trimming and for panel visibility. Errors are reported rather than
        /// rethrown.
        /// </summary>
        private async void UpdateSelectedTournamentLink(PayoutStructureType payoutTableType, BLBaseGUID payoutTableId) {
            try {
                await LoadTicketsByPrizePoolPayoutTableIfNeeded(payoutTableType, payoutTableId);
                UpdateTournamentLink(SelectedNodeItem, payoutTableType);
                UpdateTicketPanelsVisible();
            } catch (Exception ex) {
                MessageHelper.ProcessError(ex);
            }
        }

        /// <summary>
        /// True only for the two cash payout types, which pay no tickets.
        /// </summary>
        private static bool IsFloatPayoutTable(PayoutStructureType tableType) {
            return tableType == PayoutStructureType.CashByPlace || tableType == PayoutStructureType.CashProportionalToChips;
        }

        /// <summary>
        /// Cash tables clear both targets. TicketsByPrizePool clears only the targets its fixed
        /// table has no row for. TicketsForSurviving keeps the up target and clears the down
        /// target. Any other type throws before the nodes are redrawn.
        /// </summary>
        private void UpdateTournamentLink(TournamentSeriesLinkNodeItem link, PayoutStructureType payoutTableType) {
            if (IsFloatPayoutTable(payoutTableType)) {
                if (link.UpTournamentSetting != null) {
                    link.UpTournamentSetting = null;
                }
                link.DownTournamentSetting = null;
            } else if (payoutTableType == PayoutStructureType.TicketsByPrizePool) {
                var payoutTable = tournamentSeries.GetFixedPayoutTable(link.TournamentSeriesLink);
                if (!payoutTable.ContainsTicketUpRow && link.UpTournamentSetting != null) {
                    link.UpTournamentSetting = null;
                }
                if (!payoutTable.ContainsTicketDownRow && link.DownTournamentSetting != null) {
                    link.DownTournamentSetting = null;
                }
            } else if (payoutTableType == PayoutStructureType.TicketsForSurviving) {
                link.DownTournamentSetting = null;
            } else {
                throw new ArgumentOutOfRangeException(nameof(payoutTableType));
            }
            form.UpdateNodes();
        }

        public void SetUpTournament(TournamentSeriesLinkNodeItem link) {
            form.UpTournamentSetting = link.TournamentSeriesLink.UpTournamentSetting;
        }

        /// <summary>
        /// Editable when the status is null, Virgin or Closed; any other status gives View only.
        /// </summary>
        public static bool IsTournamentEditable(BLBaseTournamentSetting tournamentSetting) {
            var status = tournamentSetting.Status;
            return !(status != null && status != TourneySettingStatus.Virgin && status.Value != TourneySettingStatus.Closed);
        }

        /// <summary>
        /// Deletable when the setting has no Guid yet, has no status, or is still Virgin.
        /// </summary>
        private static bool IsTournamentDeletable(BLBaseTournamentSetting tournamentSetting) {
            var status = tournamentSetting.Status;
            return tournamentSetting.Guid == null || status == null || status.Value == TourneySettingStatus.Virgin;
        }
    }
}
